/*
 * Declares a pixel target for SVG rendering that is sized, painted pixel by pixel in the set
 * color, and rendered to a Texture2D.
 */
using System;
using UnityEngine;

public interface ISVGDevice{
	void SetColorTransform(Func<Color, Color> f);
	void SetDevice(int width, int height);
	void SetPixel(int x, int y);
	Color GetPixel(int x, int y);
	void SetColor(Color color);
	Texture2D Render();
	void GetBufferSize(ref int width, ref int height);
}

public delegate void SetPixelDelegate(int x, int y);
