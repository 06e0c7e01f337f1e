using UnityEngine;

public class FinalCameraRender : MonoBehaviour {
    public RenderTexture gameImage;
    public Shader shader;
    Material _material;

	// Use this for initialization
	void Start () {
        _material = new Material(shader);
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // The camera's own source is ignored; destination always shows gameImage through the
        // shader.
        Graphics.Blit(gameImage, destination, _material);
    }

}
