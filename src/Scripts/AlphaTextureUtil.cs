using UnityEngine;
public class AlphaTextureUtil {
    public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture) {
        Texture2D texture = new Texture2D(theAlphaTexture.width, theAlphaTexture.height);
        Color32[] pixels = theAlphaTexture.GetPixels32();
        for (int i = 0; i < pixels.Length; i++) {
            pixels[i] = new Color32(0xff, 0xff, 0xff, pixels[i].a);
        }
        texture.SetPixels32(pixels);
        texture.Apply();
        return texture;
    }
}
