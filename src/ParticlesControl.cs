/*
 * Builds and holds an array of particles from matching position and color arrays, each particle
 * with size 0.1. It raises a flag that Update clears on the next frame.
 */
using UnityEngine;

public class ParticlesControl : MonoBehaviour
{
    private ParticleSystem.Particle[] cloud;
    private bool bPointsUpdated;

    private void Start()
    {
    }

    private void Update()
    {
        if (bPointsUpdated)
        {
            bPointsUpdated = false;
        }

    }

    public void SetPoints(Vector3[] positions, Color[] colors)
    {

        // colors must be at least as long as positions; positions alone sets the count.
        cloud = new ParticleSystem.Particle[positions.Length];

        for (int i = 0; i < positions.Length; i++)
        {
            cloud[i].position = positions[i];
            cloud[i].color = colors[i];
            cloud[i].size = 0.1f;
        }

        bPointsUpdated = true;
    }
}
