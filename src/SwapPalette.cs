/*
 * Reads color pairs from a two-pixel-wide palette sprite in Awake. It then serves the swap pair,
 * the main pair and random pairs by index to Supporter.
 */
using System;
using UnityEngine;

public class SwapPalette : MonoBehaviour
{

    public Sprite paletteSprite;
    public int mainColorsIndex;
    public int swapColorIndex;

    private Palette palette = new Palette();

    public ColorPair GetColorsToSwap()
    {
        return palette.GetColor(swapColorIndex);
    }

    public ColorPair GetRandomColor()
    {
        return palette.GetRandomColor();
    }

    public ColorPair GetMainColor() {
        return palette.GetColor(mainColorsIndex);
    }

    public void Awake()
    {

        ThrowIfTextureSizeIsNotValid(paletteSprite.texture);
        ReadSpritePalette(paletteSprite.texture);
    }

    private void ReadSpritePalette(Texture2D paletteTexture)
    {
        // Row 0 is skipped, so pair index k is texture row k + 1; a height of 5 gives 4 pairs.
        // Column 0 is the regular color and column 1 the shadow.
        for (int i = 1; i < paletteTexture.height; i++)
        {
            Color regular = paletteTexture.GetPixel(0, i);
            Color shadow = paletteTexture.GetPixel(1, i);
            palette.AddColorPair(new ColorPair(regular, shadow));
        }
    }

    private string LogColor(Color c)
    {
        return "r:" + c.r + "g:" + c.g + "b:" + c.b;
    }

    private void ThrowIfTextureSizeIsNotValid(Texture2D paletteTexture)
    {
        // GetPixel also needs a texture that is readable from script.
        if (paletteTexture.width != 2 || paletteTexture.height < 2)
        {
            throw new ArgumentException("Invalid palette sprite set");
        }
    }
}
