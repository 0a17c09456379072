// Stand-in for UnityEngine.UI.GridLayoutGroup (the engine can't be had here); keeps its cell size.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] private Vector2 m_CellSize = new Vector2(100, 100);

        /// <summary>The size of each child's cell.</summary>
        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }
    }
}
