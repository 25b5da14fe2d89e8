using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws a hollow regular polygon, Side corners with a rim of width Thickness, from Color1 on the
/// inner edge to Color2 on the outer edge, using GL every render.
/// </summary>
public class DrawByCode : MonoBehaviour
{
	static Material lineMaterial;
	static void CreateLineMaterial()
	{
		// The material is static, so it is shared by every instance and created only once.
		if (!lineMaterial)
		{
			// Unity has a built-in shader that is useful for drawing
			// simple colored things.
			Shader shader = Shader.Find("Hidden/Internal-Colored");
			lineMaterial = new Material(shader);
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			// Turn on alpha blending
			lineMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
			lineMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
			// Turn off depth writes
			lineMaterial.SetInt("_Cull", 0);
			lineMaterial.SetInt("_ZWrite", 0);
		}
	}

    public float Length=3;
    public float Thickness=0.1f;
    public int Side=5;


    public float RotateZAngle;


    /// <summary>
    /// Inner corners; they are rebuilt every render, so anything set in the inspector is
    /// overwritten.
    /// </summary>
    public List<Vector2> Alpha;
    /// <summary>
    /// Outer corners, Length out from the centre.
    /// </summary>
    public List<Vector2> Beta;

    public Color Color1;
    public Color Color2;




	// Will be called after all regular rendering is done
	void OnRenderObject()
	{
		CreateLineMaterial();
		// Apply the line material
		lineMaterial.SetPass(0);







        // Lists must be assigned; clearing a null list throws.
        Alpha.Clear();
        Beta.Clear();

        for(int i=0;i<Side;i++)
        {
            Vector3 outerCorner=VectorHelper.CreateVector2DByRotateAndLength(
               i*360f/Side+RotateZAngle
            ,Length);

            // Points are local; the transform matrix below places them in the world.
            Beta.Add(outerCorner);

            Vector3 innerCorner=VectorHelper.SetLength(outerCorner,Length-Thickness);

            Alpha.Add(innerCorner);
        }

     
        // LoadOrtho comes after PushMatrix, so PopMatrix restores the projection.
        GL.PushMatrix(); 
        GL.LoadOrtho();

        

		// Set transformation matrix for drawing to
		// match our transform
		GL.MultMatrix(transform.localToWorldMatrix);



		// Draw triangles
		GL.Begin(GL.TRIANGLES);


        // The first triangle of each rim quad has one inner corner and two outer corners.
        for(int i=0;i<Side;i++)
        {

            // Wraps to the next corner, so the last side joins back to corner 0.
            int next=MathUtil.Ring(i+1,0,Side-1);
            
            GL.Color(Color1);
            
            GL.Vertex(Alpha[i]);

                GL.Color(Color2);
            
            GL.Vertex(Beta[i]);
            
            GL.Color(Color2);

            GL.Vertex(Beta[next]);
        }

        // The second triangle of each quad has two inner corners and one outer corner.
        for(int i=0;i<Side;i++)
        {
            int next=MathUtil.Ring(i+1,0,Side-1);
            
            GL.Color(Color1);
            
            GL.Vertex(Alpha[i]);

            GL.Color(Color1);
            
            GL.Vertex(Alpha[next]);

            GL.Color(Color2);
            
            GL.Vertex(Beta[next]);
        }

        
        
		GL.End();


        GL.PopMatrix();
	}

    void Start () {
		
	}

    void Update () {
		
	}
}
