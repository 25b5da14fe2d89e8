/*
 * Depth-first search over simple paths, keeping the shortest by node count and pruning branches
 * that are already as long as the best found. It returns null when the end is unreachable, and a
 * one-node list when start equals end.
 */
using System.Collections.Generic;
using UnityEngine;

public class mapNodePathFinding<T>
{
  List<mapNode<T>> path;
  List<mapNode<T>> shortestPath;
  List<mapNode<T>> blockWay;
  int smallestDistance;

  public List<mapNode<T>> getPath(mapNode<T> start, mapNode<T> end)
  {
    smallestDistance = int.MaxValue;
    blockWay = new List<mapNode<T>>();
    path = new List<mapNode<T>>();
    shortestPath = null;

    if (start == end)
    {
      path.Add(start);
      return path;
    }

    findNode(start, end);

    path = shortestPath;
    return path;
  }

  void findNode(mapNode<T> node, mapNode<T> target)
  {
    if (path.Contains(node) || blockWay.Contains(node))
    {
      return;
    }

    path.Add(node);

    if (path.Count < smallestDistance)
    {
      if (node == target)
      {
        smallestDistance = path.Count;
        shortestPath = new List<mapNode<T>>();
        shortestPath.AddRange(path);
        // Backtracking removes the node so sibling branches can reuse it.
        path.Remove(node);
        return;
      }

      if (node.neighbors.Count == 0)
      {
        // Nodes with no neighbors go into blockWay and are skipped on later visits.
        blockWay.Add(node);
      }
      else
      {
        foreach (var item in node.neighbors)
        {
          findNode(item, target);
        }

      }
    }

    path.Remove(node);
  }
}
