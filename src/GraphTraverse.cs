/*
 * Finds simple cycles in a graph built from the vertices and edges appended to it. Vertices are
 * matched first by reference and then by data equality, so edges may use separate Vertex objects
 * that carry equal data. DFSTraverse builds an index-based adjacency list from the stored edges
 * and runs a depth-first Search from each start index, visiting only higher-numbered vertices.
 * Each closed path of three or more vertices goes into the list returned by getPolygon. Triangle
 * just holds three vertices.
 */
using System.Collections.Generic;

/// <summary>
/// 图的遍历：由顶点和边组成的图中找出所有闭合的环（多边形）；
/// 另带三角剖分结果用的三角形类型。
/// </summary>
public class GraphTraverse<T>
{
    /// <summary>
    /// 图的顶点，data 为顶点数据（如坐标）
    /// </summary>
    public class Vertex
    {
        public T data;

        public Vertex()
        {
        }

        public Vertex(T data)
        {
            this.data = data;
        }
    }

    /// <summary>
    /// 图的边，连接两个顶点
    /// </summary>
    public class Edge
    {
        public Vertex startVertex;
        public Vertex endVertex;

        public Edge()
        {
        }

        public Edge(Vertex startVertex, Vertex endVertex)
        {
            this.startVertex = startVertex;
            this.endVertex = endVertex;
        }
    }

    /// <summary>
    /// 三角形，三个顶点 Q0、Q1、Q2 按剖分时的顺序排列
    /// </summary>
    public class Triangle
    {
        public Vertex Q0;
        public Vertex Q1;
        public Vertex Q2;

        public Triangle(Vertex q0, Vertex q1, Vertex q2)
        {
            Q0 = q0;
            Q1 = q1;
            Q2 = q2;
        }
    }

    private readonly List<Vertex> vertices = new List<Vertex>();
    private readonly List<Edge> edges = new List<Edge>();
    private readonly List<List<Vertex>> polygons = new List<List<Vertex>>();

    public GraphTraverse()
    {
    }

    /// <summary>
    /// 追加顶点和边。边的端点按引用找顶点，找不到时按 data 相等找；
    /// 都找不到的端点作为新顶点加入。
    /// </summary>
    public void AppendGraphData(List<Vertex> vertexs, List<Edge> edgeList)
    {
        if (vertexs != null)
        {
            // The result is discarded; the call only registers the vertices, and append order
            // fixes the indices that govern cycle order.
            vertexs.ForEach(v => IndexOf(v));
        }
        if (edgeList != null)
        {
            // Edges are stored as given and their endpoints are registered, so an endpoint equal
            // by data to an earlier vertex maps to that vertex.
            edges.AddRange(edgeList);
            edgeList.ForEach(e =>
            {
                IndexOf(e.startVertex);
                IndexOf(e.endVertex);
            });
        }
    }

    /// <summary>
    /// 深度优先遍历，找出图中所有的简单环（至少 3 个顶点），结果由 getPolygon 取得。
    /// undirected 为 true 时边可双向走（同一个环只记一次），为 false 时只能从 startVertex 走到 endVertex。
    /// </summary>
    public void DFSTraverse(bool undirected)
    {
        // Cycles from a previous run are discarded.
        polygons.Clear();
        int n = vertices.Count;
        List<int>[] adjacency = new List<int>[n];
        for (int i = 0; i < n; i++)
        {
            adjacency[i] = new List<int>();
        }
        edges.ForEach(e =>
        {
            int s = IndexOf(e.startVertex);
            int t = IndexOf(e.endVertex);
            // Self-loops are dropped, and the Contains checks keep duplicate edges from adding a
            // neighbour twice.
            if (s == t)
            {
                return;
            }
            if (!adjacency[s].Contains(t))
            {
                adjacency[s].Add(t);
            }
            if (undirected && !adjacency[t].Contains(s))
            {
                adjacency[t].Add(s);
            }
        });

        // 每个环只从它编号最小的顶点出发找一次
        for (int start = 0; start < n; start++)
        {
            // Search only moves to indices above start, so each cycle is found once, from its
            // lowest vertex.
            List<int> path = new List<int> { start };
            bool[] onPath = new bool[n];
            onPath[start] = true;
            Search(start, start, path, onPath, adjacency, undirected);
        }
    }

    /// <summary>
    /// DFSTraverse 找到的环，每个环为按连接顺序排列的顶点
    /// </summary>
    public List<List<Vertex>> getPolygon()
    {
        return polygons;
    }

    private void Search(int start, int current, List<int> path, bool[] onPath, List<int>[] adjacency, bool undirected)
    {
        foreach (int next in adjacency[current])
        {
            if (next == start)
            {
                // 无向图中同一个环会正反各找到一次，只保留第二个点编号小于最后一个点的方向
                if (path.Count >= 3 && (!undirected || path[1] < path[path.Count - 1]))
                {
                    // For the undirected triangle 0-1-2, both [0,1,2] and [0,2,1] close, and only
                    // [0,1,2] passes the check 1 < 2.
                    polygons.Add(path.ConvertAll(i => vertices[i]));
                }
                continue;
            }
            // Lower indices belong to cycles already found from earlier starts, and onPath keeps
            // the path simple.
            if (next < start || onPath[next])
            {
                continue;
            }
            onPath[next] = true;
            path.Add(next);
            Search(start, next, path, onPath, adjacency, undirected);
            // Backtracking restores path and onPath, so each sibling branch starts from the same
            // state.
            path.RemoveAt(path.Count - 1);
            onPath[next] = false;
        }
    }

    private int IndexOf(Vertex vertex)
    {
        // Vertex does not override Equals, so this lookup is by reference.
        int index = vertices.IndexOf(vertex);
        if (index >= 0)
        {
            return index;
        }
        EqualityComparer<T> comparer = EqualityComparer<T>.Default;
        // Each lookup is a linear scan, and DFSTraverse performs two per edge.
        index = vertices.FindIndex(v => comparer.Equals(v.data, vertex.data));
        if (index >= 0)
        {
            return index;
        }
        vertices.Add(vertex);
        return vertices.Count - 1;
    }
}
