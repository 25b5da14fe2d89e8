using UnityEngine;

/// <summary>
/// The vertices of a shape made in the scene, in local space and in outline order.
/// </summary>
public class MyMesh : MonoBehaviour
{
    public Vector3[] Vertex;
}
