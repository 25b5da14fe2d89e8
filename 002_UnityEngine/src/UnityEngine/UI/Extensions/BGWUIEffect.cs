/*
 * A UI mesh effect that records a graphic's vertices and can replay them. With write off,
 * ModifyMesh empties positionList and colorList and stores each vertex's position and colour in
 * stream order, leaving the mesh as it was. With write on, it overwrites each vertex from the same
 * index, so the stream must not hold more vertices than were recorded. The Mesh overload runs the
 * same pass through a VertexHelper.
 */
namespace UnityEngine.UI.Extensions
{

    [AddComponentMenu("UI/Effects/Extensions/BGWEffect")]
    public partial class BGWUIEffect : BaseMeshEffect
    {
        private Graphic targetGraphic;

        public override void ModifyMesh(Mesh m)
        {
            VertexHelper workingVertexHelper = new VertexHelper(m);
            ModifyMesh(workingVertexHelper);
            workingVertexHelper.FillMesh(m);
        }

        public override void ModifyMesh(VertexHelper vHelper)
        {

            System.Collections.Generic.List<UIVertex> workingList = new System.Collections.Generic.List<UIVertex>();

            vHelper.GetUIVertexStream(workingList);

            // An inactive effect or an empty stream leaves the geometry as it is.
            if (!IsActive() || workingList.Count == 0)
                return;

            // The stream read above is already a triangle list, so re-adding it as a triangle
            // stream keeps the same topology.
            vHelper.Clear();

            UIVertex current = workingList[0];

            if (!write)
            {
                positionList.Clear();
                colorList.Clear();
            }

            for (int i = 0; i < workingList.Count; i++)
            {

                current = workingList[i];

                if (write)
                {
                    // positionList holds Vector2, so recording drops z and replay sets it to 0.
                    current.position = positionList[i];
                    current.color = colorList[i];
                }
                else
                {
                    positionList.Add(current.position);
                    colorList.Add(current.color);
                }



                workingList[i] = current;
            }

            vHelper.AddUIVertexTriangleStream(workingList);

        }


        protected override void Start()
        {
            targetGraphic = GetComponent<Graphic>();

        }

        /// <summary>
        /// Equal when every channel differs by under 0.003: 0.500 and 0.502 match, 0.500 and 0.504
        /// do not.
        /// </summary>
        bool CompareCarefully(Color col1, Color col2)
        {
            if (Mathf.Abs(col1.r - col2.r) < 3f / 1000
                && Mathf.Abs(col1.g - col2.g) < 3f / 1000
                && Mathf.Abs(col1.b - col2.b) < 3f / 1000
                && Mathf.Abs(col1.a - col2.a) < 3f / 1000)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Takes six stream vertices per quad, rounding up, and emits two triangles over four
        /// vertices each: count 12 gives 0,1,2,2,3,0 then 4,5,6,6,7,4.
        /// </summary>
        System.Collections.Generic.List<int> CreateIndexTriangleArray(int count)
        {
            System.Collections.Generic.List<int> triangleIndex
                = new System.Collections.Generic.List<int>();
            var triangleCount = (int)Mathf.Ceil(count / 6f);
            for (int i = 0; i < triangleCount; i++)
            {
                var startIndex = i * 4;

                triangleIndex.Add(startIndex);
                triangleIndex.Add(startIndex + 1);
                triangleIndex.Add(startIndex + 2);
                triangleIndex.Add(startIndex + 2);
                triangleIndex.Add(startIndex + 3);
                triangleIndex.Add(startIndex);
            }
            return triangleIndex;
        }
    }
}
