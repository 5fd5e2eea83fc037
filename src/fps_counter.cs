/*
 * Counts frames and shows the count once per second. Subtracting one second keeps any leftover
 * time for the next window.
 */
using UnityEngine;

public class fps_counter : MonoBehaviour
{
	[SerializeField] private TextMesh FPS_txt;
	private float fps_timer;
	private int fps_Count;
	
	private void Update()
	{
		fps_timer += Time.deltaTime;
		fps_Count++;
		if (fps_timer >= 1)
		{
			fps_timer--;
			FPS_txt.text = string.Empty + fps_Count;
			fps_Count = 0;
		}
	}
}
