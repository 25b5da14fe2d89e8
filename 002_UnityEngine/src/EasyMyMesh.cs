/*
 * Each frame, in the editor too, copies the x and y of every MyMesh vertex into path 0 of the
 * PolygonCollider2D; both components are fetched from the same GameObject in OnEnable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EasyMyMesh : BGWBase {

    public MyMesh aMyMesh;
    public PolygonCollider2D aPolygonCollider2D;
    public Vector2[] vz;

    // Use this for initialization
    void OnEnable () {

        aMyMesh=GetComponent<MyMesh>();
        aPolygonCollider2D=GetComponent<PolygonCollider2D>();


		
	}

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        vz=new Vector2[aMyMesh.Vertex.Length];

        for(int i=0;i<vz.Length;i++)
        {
            vz[i].x=aMyMesh.Vertex[i].x;
            vz[i].y=aMyMesh.Vertex[i].y;
        }

        aPolygonCollider2D.SetPath(0,vz);

		
	}
}
