using  UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
/// <summary>
/// A UI mesh effect that shears a graphic: xBase raises each vertex's y by x times skew, yBase
/// shifts x by y times skew. With skew 1 in xBase, a vertex at (10, 0) moves to (10, 10).
/// </summary>
public class UISkew : BaseMeshEffect {
	public Mode mode;
	List<UIVertex> verts = new List<UIVertex> ();
	public float skew = 1;
	public override void ModifyMesh(VertexHelper vh) {
		if(!IsActive()) {
			return;
		}
		vh.GetUIVertexStream(verts);
		for(int i=0;i<verts.Count;i++) {
			UIVertex vertex = verts [i];
			switch (mode) {
			case Mode.xBase:
				vertex.position.y += vertex.position.x * skew;
				break;
			case Mode.yBase:
				vertex.position.x += vertex.position.y * skew;
				break;
			default:
				break;
			}
			verts[i] = vertex;
		}
		vh.Clear ();
		vh.AddUIVertexTriangleStream (verts);
	}
	public enum Mode {
		xBase,
		yBase,
	}
}
