/*
 * Builds a one-quad mesh that shows a named sprite from an NGUI atlas. In the editor it rebuilds
 * the mesh every frame, so edits show at once. In play mode it builds once at start and then
 * removes this component. If the atlas or sprite can't be found, the mesh is left unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MySprite : MonoBehaviour
{
    public UIAtlas atlas;
    public string spriteName;
  
    void Start()
    {

        if (!Application.isPlaying)
        {

            ChangeSprite();
        }
        else
        {

            ChangeSprite();
            Destroy(this);
        }
    }
	
	void ChangeSprite()
	{
		UIAtlas.Sprite sp = null;
		if (atlas != null)
		{
			sp = atlas.GetSprite(spriteName);
		}
		
		if (sp != null)
		{
			
			// A new Mesh is created on each call, so in the editor a fresh one is assigned every
			// frame.
			Mesh mesh = new Mesh();
			
			GetComponent<MeshFilter>().mesh = mesh;
			Vector2[] uvs = new Vector2[4];
			Vector3[] vertices = new Vector3[4];
			int[] triangles = new int[]{
												0,
												1,
												2,
												1,
												3,
												2
											};
			
			Vector3[] normals = new Vector3[4];
			
			// The quad lies in the XZ plane and faces up, spanning -1 to 1 on both axes; the
			// triangles use vertices 0,1,2 and 1,3,2.
			vertices[0] = new Vector3(-1, 0, 1);
			vertices[1] = new Vector3(1, 0, 1);
			vertices[2] = new Vector3(-1, 0, -1);
			vertices[3] = new Vector3(1, 0, -1);
			
			normals[0] = new Vector3(0, 1, 0);
			normals[1] = new Vector3(0, 1, 0);
			normals[2] = new Vector3(0, 1, 0);
			normals[3] = new Vector3(0, 1, 0);
			
			Rect rect = sp.inner;
			Rect pixelRect = NGUIMath.ConvertToPixels(rect, renderer.sharedMaterial.mainTexture.width, renderer.sharedMaterial.mainTexture.height, true);
			
			// The sprite's inner rect is mapped onto the quad, with the rect's lower-left corner
			// at vertex 2 (the -Z side) and its upper-right corner at vertex 1.
			uvs[2] = new Vector2(rect.x, rect.y);
			uvs[3] = new Vector2(rect.width + rect.x, rect.y);
			uvs[0] = new Vector2(rect.x, rect.height + rect.y);
			uvs[1] = new Vector2(rect.width + rect.x, rect.height + rect.y);
			
			
			mesh.vertices = vertices;
			mesh.uv = uvs;
			mesh.normals = normals;
			mesh.triangles = triangles;
			// X is scaled by the sprite's pixel aspect ratio: a 200×100 sprite gives 2 × 0.9 = 1.8
			// by 0.9.
			transform.localScale = new Vector3((pixelRect.width / pixelRect.height)*0.9f, 1, 0.9f);
		}
	}
	
	void Update()
	{
		ChangeSprite();
	}
}
