/*
 * Holds an ordered list of regular/shadow color pairs, which SwapPalette fills from a sprite and
 * Supporter picks from.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorPair {
    public Color regular, shadow;

    public ColorPair (Color regular, Color shadow)
    {
        this.regular = regular;
        this.shadow = shadow;
    }
}
public class Palette {

    private List<ColorPair> colors;

    public Palette()
    {
        colors = new List<ColorPair>();
    }
    
    public void AddColorPair(ColorPair colorPair)
    {
        colors.Add(colorPair);
    }

    public int GetSize()
    {
        return colors.Count;
    }

    public ColorPair GetColor(int index)
    {
        return colors[index];
    }

    public ColorPair GetRandomColor()
    {
        // Range with int bounds excludes the maximum, so every index is equally likely; an empty
        // list throws.
        return colors[UnityEngine.Random.Range(0, colors.Count)];
    }
}
