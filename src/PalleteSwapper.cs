/*
 * Builds a recolored copy of a texture. MapColor registers exact source-to-target colors, and
 * GetMappedTexture copies every pixel, replacing each one that exactly matches a registered color.
 * ColorComparer gives the map component-wise equality.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PalleteSwapper
{
    private Dictionary<Color, Color> colorMap;

    public PalleteSwapper()
    {
        colorMap = new Dictionary<Color, Color>(new ColorComparer());
    }

    public void MapColor(Color fromColor, Color toColor)
    {
        Debug.Log("Color maping added from: " + LogColor(fromColor));
        // Dictionary.Add throws if the same source color is mapped twice.
        colorMap.Add(fromColor, toColor);
    }

    public Texture2D GetMappedTexture(Texture2D sourceTexture)
    {
        Debug.Log("Maping requested");
        Texture2D mappedTexture = new Texture2D(sourceTexture.width, sourceTexture.height);
        mappedTexture.wrapMode = TextureWrapMode.Clamp;
        // Point filtering keeps the copied pixels sharp instead of blending neighbours.
        mappedTexture.filterMode = FilterMode.Point;

        ColorComparer comparer = new ColorComparer();

        for (int x = 0; x < mappedTexture.width; x++)
        {
            for (int y = 0; y < mappedTexture.height; y++)
            {
                Color sourceColor = sourceTexture.GetPixel(x, y);
                mappedTexture.SetPixel(x, y, sourceColor);

                foreach (Color fromColor in colorMap.Keys)
                {
                    // Matching is exact on all four float channels, so a pixel that differs by any
                    // rounding keeps its original color.
                    if (comparer.Equals(sourceColor, fromColor))
                    {
                        Debug.Log("Maping requested done");
                        mappedTexture.SetPixel(x, y, colorMap[sourceColor]);
                        break;
                    }
                }
                
            }
        }
        // Apply uploads the SetPixel changes; until it runs, the texture shows none of them.
        mappedTexture.Apply();
        return mappedTexture;
    }

    private string LogColor(Color c)
    {
        return "r:" + c.r + "g:" + c.g + "b:" + c.b + "a:" + c.a;
    }

    private class ColorComparer: IEqualityComparer<Color>
    {
        public bool Equals(Color x, Color y)
        {
            return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        }

        public int GetHashCode(Color obj)
        {
            // Equal colors give equal hashes; for example, (1, 0, 0, 1) hashes to 100000 + 100 =
            // 100100.
            return (int) (100000 * obj.r + 10000 * obj.g + 1000 * obj.b + 100 * obj.a);
        }
    }
}
