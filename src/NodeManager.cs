/*
 * Opens nodes from their prefabs under Nodes/, named after the class, as children of the open
 * level or main frame, so that they go with it. isCloseLast hides the node opened before, which
 * comes back when the new one closes with isOpenLast; isSingle first closes an open node of the
 * same name.
 */
using System.Collections.Generic;
using UnityEngine;

public static class NodeManager
{
    static readonly List<Node> nodes = new List<Node>();

    public static T OpenNode<T>(bool isCloseLast, bool isSingle) where T : Node
    {
        return (T)OpenNode(typeof(T).ToString(), isCloseLast, isSingle);
    }

    public static Node OpenNode(string nodeName, bool isCloseLast, bool isSingle)
    {
        nodes.RemoveAll(p => p == null);
        if (isSingle)
        {
            Node open = nodes.Find(p => p.name == nodeName);
            if (open != null)
            {
                CloseNode(open, false);
            }
        }
        GameObject go = ResourcesManager.Instance.GetGameObject("Nodes/" + nodeName, nodeName);
        if (go == null)
        {
            return null;
        }
        if (isCloseLast && nodes.Count > 0)
        {
            nodes[nodes.Count - 1].gameObject.SetActive(false);
        }
        FrameManager frames = FrameManager.Instance;
        Frame frame = frames.CurrentFrame != null ? frames.CurrentFrame : frames.MainFrame;
        UIUtils.AttachAndReset(go, frame != null ? frame.transform : frames.transform);
        Node node = go.GetComponent<Node>();
        nodes.Add(node);
        node.Init();
        node.Open();
        return node;
    }

    public static void CloseNode(Node node, bool isOpenLast)
    {
        nodes.Remove(node);
        node.gameObject.SetActive(false);
        Object.Destroy(node.gameObject);
        nodes.RemoveAll(p => p == null);
        if (isOpenLast && nodes.Count > 0)
        {
            nodes[nodes.Count - 1].gameObject.SetActive(true);
        }
    }
}
