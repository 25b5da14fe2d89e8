/*
 * Holds the recorded vertex lists and switches used by ModifyMesh, plus two gradient helpers.
 * GlobalGradient returns its vertex unchanged. LocalGradient walks the first count vertices and
 * writes each back when overwriteAllColor is set or its colour matches targetGraphic's. It returns
 * the last one read, or its input when count is 0.
 */
namespace UnityEngine.UI.Extensions
{
    public partial class BGWUIEffect
    {
        public System.Collections.Generic.List<Vector2> positionList;
        public System.Collections.Generic.List<Color> colorList;
        public bool write;
        public bool overwriteAllColor;
        UIVertex GlobalGradient(System.Collections.Generic.List<UIVertex> vertexList
            , int count,
            UIVertex uiVertex)
        {

          
            return uiVertex;
        }
        UIVertex LocalGradient(
            System.Collections.Generic.List<UIVertex> vertexList,
            int count,
            UIVertex uiVertex)
        {
            
            for (var i = 0; i < count; i++)
            {
                uiVertex = vertexList[i];

                if (overwriteAllColor
                    || CompareCarefully(uiVertex.color, targetGraphic.color))
                {
                    vertexList[i] = uiVertex;
                }

            }
            return uiVertex;
        }
    }
}
