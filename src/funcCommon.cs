/*
 * Provides shared light states, aspect-ratio constants and a helper. For each renderer, the helper
 * looks up a "dark" texture under Resources/Texture by replacing "bright" in the name of its main
 * texture.
 */
using UnityEngine;

public enum ELightStatus
{
    On = 1,
    Off = 2,
}

public class funcCommon
{
	public static float s_4b3 = 1.3333334f;
    public static float s_16b9 = 1.7777778f;
	public static float s_iPhone4 = 1.5f;

	/// <summary>
	/// Both out arrays match the input length. An entry stays null where the renderer, material,
	/// texture or dark resource is missing, so "room_bright" would load "Texture/room_dark".
	/// </summary>
	public static void loadDarkTexture(Renderer[] renderBright,out Material[] matBright,out Texture2D[] texLoad)
	{
		matBright = new Material[renderBright.Length];
		texLoad = new Texture2D[renderBright.Length];
		for(int i=0;i<renderBright.Length;i++)
		{
			if(!renderBright[i])
				continue;
			matBright[i] = renderBright[i].material;
			if(!matBright[i])
				continue;

			if(!matBright[i].mainTexture)
				continue;

			string strPath = "Texture/"+matBright[i].mainTexture.name.Replace("bright","dark");
			Texture2D texTemp = (Texture2D)Resources.Load(strPath);
			if(texTemp)
			{
				texLoad[i] = texTemp;
			}

		}
	}

	/// <summary>
	/// Collects each object's Renderer, leaving null where there is none, then hands off to the
	/// renderer overload.
	/// </summary>
	public static void loadDarkTexture(GameObject[] goBright,out Material[] matBright,out Texture2D[] texLoad)
	{
		Renderer[] renderBright = new Renderer[goBright.Length];
		
		for(int i=0;i<goBright.Length;i++)
		{
			Renderer tRenderer = goBright[i].GetComponent<Renderer>();

			if(!tRenderer)
				continue;
			
			renderBright[i] = tRenderer;


		}
		
		loadDarkTexture(renderBright,out matBright,out texLoad);

	}




}
