// Stand-in for the SVG loader library's Invoke component (not the library itself): the drawing is
// handed to Svg.Skia; rows go into the texture bottom row first, each pixel multiplied by ColorStart.
using SkiaSharp;
using UnityEngine;

public class Invoke : MonoBehaviour {
	public TextAsset SVGFile;
	public int width = 512;
	public int height = 512;
	public Color ColorStart = Color.white;
	public Texture2D tex;

	public void LoadSVG() {
		tex = SVG2Texture2D(SVGFile.text);
	}

	public Texture2D SVG2Texture2D(string svgText) {
		var svg = new Svg.Skia.SKSvg();
		SKPicture picture = svg.FromSvg(svgText);
		Color[] colors = new Color[width * height];
		using (var bitmap = new SKBitmap(width, height))
		using (var canvas = new SKCanvas(bitmap)) {
			canvas.Clear(SKColors.Transparent);
			SKRect r = picture != null ? picture.CullRect : SKRect.Empty;
			if (r.Width > 0 && r.Height > 0) {
				canvas.Scale(width / r.Width, height / r.Height);
				canvas.Translate(-r.Left, -r.Top);
				canvas.DrawPicture(picture);
			}
			canvas.Flush();
			SKColor[] pixels = bitmap.Pixels;
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) {
					SKColor p = pixels[y * width + x];
					colors[(height - 1 - y) * width + x] = new Color(p.Red / 255f * ColorStart.r, p.Green / 255f * ColorStart.g,
						p.Blue / 255f * ColorStart.b, p.Alpha / 255f * ColorStart.a);
				}
		}
		var texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
		texture.SetPixels(colors);
		texture.Apply();
		return texture;
	}
}
