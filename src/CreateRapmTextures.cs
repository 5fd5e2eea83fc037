/*
 * Builds colour lookup textures from the inspector's ramp array. One method blends a ramp into the
 * next one and saves the result as a PNG file. The other fills a 16×16×16 volume texture with
 * colours derived from each texel's coordinates.
 */
using System.IO;
using UnityEngine;

public class CreateRapmTextures : MonoBehaviour
{
    [SerializeField]
    Texture2D[] Ramps;

    int TextureHeight = 2;

    void Start()
    {
    }

    void IntarpolateRampTexture(int baseLocation)
    {
        Texture2D interTexture = new Texture2D(256, this.TextureHeight);

        int downLocation;
        // The last ramp has no successor, so it is blended with itself and every row comes out the
        // same.
        if (baseLocation < Ramps.Length - 1)
            downLocation = baseLocation + 1;
        else
            downLocation = baseLocation;

        for (int v = 0; v < interTexture.height; v++)
        {
            // t runs from 0 on the bottom row to 1 on the top row; a height of 1 would divide by
            // zero.
            float t = ((float)v) / (interTexture.height - 1);
            for (int u = 0; u < interTexture.width; u++)
            {
                Color c = Color.Lerp(Ramps[baseLocation].GetPixel(u, 0), Ramps[downLocation].GetPixel(u, 0), t);
                interTexture.SetPixel(u, v, c);
            }
        }

        interTexture.Apply();

        // For example, baseLocation 3 gives Lut_Loc_34.png.
        string fileName = @"c:\RampTextures\Lut_Loc_" + baseLocation + @"" + (baseLocation + 1) + ".png";

        try
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                BinaryWriter binary = new BinaryWriter(fs);
                binary.Write(interTexture.EncodeToPNG());

                Debug.Log("Created Ramp texrure: " + fileName);

            }
        }
        finally
        {
            DestroyImmediate(interTexture);
        }

    }

    void Create3DTexture()
    {

        Texture3D volumeTexture = new Texture3D(16, 16, 16, TextureFormat.ARGB32, false);

        Color32[] cols = new Color32[16 * 16 * 16];

        int i = 0;
        for (int d = 0; d < volumeTexture.depth; d++)
        {
            for (int h = 0; h < volumeTexture.height; h++)
            {
                for (int w = 0; w < volumeTexture.width; w++)
                {
                    // Green, blue and alpha are w, h and d times 16 minus 1, so w 2 gives 31. i
                    // advances with w fastest, then h, then d, which is the x, y, z order
                    // SetPixels32 fills.
                    cols[i] = new Color32(255, (byte)((w * 16) - 1), (byte)((h * 16) - 1), (byte)((d * 16) - 1));
                    i++;
                }
            }

        }

        volumeTexture.SetPixels32(cols);
        volumeTexture.Apply();
    }
}
