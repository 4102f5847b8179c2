using UnityEngine;

/// <summary>
/// Softens the level picture in place: a 3x3 box blur (edges clamped); returns the same texture.
/// </summary>
public class BlurTexture {

	public static Texture2D Apply(Texture2D source) {
		int width = source.width;
		int height = source.height;
		Color[] pixels = source.GetPixels();
		Color[] blurred = new Color[pixels.Length];

		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				float r = 0f, g = 0f, b = 0f, a = 0f;
				int count = 0;
				for (int dy = -1; dy <= 1; dy++) {
					int sy = y + dy;
					if (sy < 0 || sy >= height) continue;
					for (int dx = -1; dx <= 1; dx++) {
						int sx = x + dx;
						if (sx < 0 || sx >= width) continue;
						Color c = pixels[sy * width + sx];
						r += c.r; g += c.g; b += c.b; a += c.a;
						count++;
					}
				}
				blurred[y * width + x] = new Color(r / count, g / count, b / count, a / count);
			}
		}

		source.SetPixels(blurred);
		source.Apply();
		return source;
	}
}
