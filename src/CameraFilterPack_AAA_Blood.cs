/*
 * Image effect that runs each rendered frame through the blood shader, passing it a looping time
 * value, the five slider values and a second texture. When the shader is missing, it copies the
 * image unchanged.
 */
using UnityEngine;

[ExecuteInEditMode] 
[AddComponentMenu ("Camera Filter Pack/AAA/Blood")]
public class CameraFilterPack_AAA_Blood : MonoBehaviour {
	#region Variables
	public Shader SCShader;		
	[Range(0f, 0.004f)]
	public float LightReflect = 0.002f;		
	[Range(0f, 128f)]
	public float Broken_Small;
	[Range(0f, 128f)]
	public float Broken_Medium;
	[Range(0f, 128f)]
	public float Broken_High;
	[Range(0f, 128f)]
	public float Broken_Big= 1f;		
	private Material SCMaterial;
	private float TimeX = 1f;
	private Texture2D Texture2;
	#endregion

	#region Properties	
	/// <summary>
	/// Created from SCShader on first use and hidden from saving; OnDisable destroys it, and the
	/// next render creates a new one.
	/// </summary>
	Material material
	{
		get
		{
			if(SCMaterial == null)
			{
				SCMaterial = new Material(SCShader);
				SCMaterial.hideFlags = HideFlags.HideAndDontSave;	
			}
			return SCMaterial;
		}
	}
	#endregion
	
	void Start () 
	{
		Texture2 = Resources.Load("CameraFilterPack_AAA_Blood1") as Texture2D;
		SCShader = Shader.Find("CameraFilterPack/AAA_Blood");
		if (!SystemInfo.supportsImageEffects) 
		{
			enabled = false;
			return;
		}
	}
	
	void OnRenderImage (RenderTexture sourceTexture, RenderTexture destTexture)
	{
		if(SCShader != null)
		{
			
			TimeX+=Time.deltaTime;
			// Wraps the time back to 0 after 100 seconds, so the value passed to the shader stays
			// small.
			if (TimeX>100)  TimeX=0;			
			material.SetFloat("_TimeX", TimeX);
			material.SetFloat("_Value",LightReflect);	
			material.SetFloat("_Value2",Broken_Small);	
			material.SetFloat("_Value3",Broken_Medium);	
			material.SetFloat("_Value4",Broken_High);	
			material.SetFloat("_Value5",Broken_Big);	
			material.SetTexture("_MainTex2", Texture2);
			Graphics.Blit(sourceTexture, destTexture, material);
			
		} else {
			Graphics.Blit(sourceTexture, destTexture);
		}	
		
	}

	void Update () 
	{
	
	}

	void OnDisable ()
	{
		if(SCMaterial)
		{
			DestroyImmediate(SCMaterial);	
		}
	}
}
