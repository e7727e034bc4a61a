/*
 * Holds a suffix-node index that starts at -1; the copy constructor copies only that index.
 */
namespace VELDANIA.Algorithms.SuffixTree
{
    public class Node
    {
        public int suffixNode;

        public Node()
        {
            suffixNode = -1;
        }

        public Node(Node node)
        {
            suffixNode = node.suffixNode;
        }

        public static int Count = 1;
    }
}
