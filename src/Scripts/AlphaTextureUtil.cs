/*
 * Builds a new texture of the same size whose pixels are white, each keeping the alpha of the
 * matching source pixel; Apply uploads the result.
 */
using UnityEngine;
public static class AlphaTextureUtil {
    public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture) {
        Texture2D theTexture = new Texture2D(theAlphaTexture.width, theAlphaTexture.height);
        Color32[] thePixels = theAlphaTexture.GetPixels32();
        for (int i = 0; i < thePixels.Length; i++) {
            thePixels[i] = new Color32(0xff, 0xff, 0xff, thePixels[i].a);
        }
        theTexture.SetPixels32(thePixels);
        theTexture.Apply();
        return theTexture;
    }
}
