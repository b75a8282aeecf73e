using UnityEngine;

/// <summary>
/// Resizes a texture in place. Each new pixel is blended from the four old pixels around the spot
/// it covers, weighted by distance (bilinear).
/// </summary>
public class _TextureScaleScript {

	public static void Bilinear(Texture2D Tex, int NewWidth, int NewHeight) {
		Color[] OldPixels = Tex.GetPixels();
		int OldWidth = Tex.width;
		int OldHeight = Tex.height;
		Color[] NewPixels = new Color[NewWidth * NewHeight];
		for (int y = 0; y < NewHeight; y++) {
			// Pixel centres are matched, so the old picture's edges stay at the new one's edges.
			float v = Mathf.Clamp((y + 0.5f) * OldHeight / NewHeight - 0.5f, 0, OldHeight - 1);
			int y0 = Mathf.FloorToInt(v);
			int y1 = (y0 + 1 < OldHeight) ? y0 + 1 : y0;
			for (int x = 0; x < NewWidth; x++) {
				float u = Mathf.Clamp((x + 0.5f) * OldWidth / NewWidth - 0.5f, 0, OldWidth - 1);
				int x0 = Mathf.FloorToInt(u);
				int x1 = (x0 + 1 < OldWidth) ? x0 + 1 : x0;
				Color Bottom = Color.Lerp(OldPixels[y0 * OldWidth + x0], OldPixels[y0 * OldWidth + x1], u - x0);
				Color Top = Color.Lerp(OldPixels[y1 * OldWidth + x0], OldPixels[y1 * OldWidth + x1], u - x0);
				NewPixels[y * NewWidth + x] = Color.Lerp(Bottom, Top, v - y0);
			}
		}
		Tex.Resize(NewWidth, NewHeight);
		Tex.SetPixels(NewPixels);
		Tex.Apply();
	}
}
