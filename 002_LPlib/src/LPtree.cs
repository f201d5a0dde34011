/*
 * Builds the Leonardo tree triples for a snapshot of an array over [0, c) and [c, b) and draws
 * them on the console. The constructor copies the array and calls GenerateTriples, which fills
 * per-root lists through IntervalTriples and MakeNewTriple, appends a root triple per interval,
 * and registers each triple and its element values under its parent key. TrySaveAndDisplay prints
 * the lists and, unless an equal tree is recorded in the shared LPvar list, records this one and
 * draws labels, the tree from its root, and any unreached triples.
 */
using System;
using System.Collections.Generic;
using UtilSortLib;

namespace LPlib
{
    public partial class LPtree<T> where T : IComparable<T>
    {
        private T[] mSnap;   // copy of m[] for snapshot display
        private int b;   // end of leonardo tree exclusive
        private int c;   // begin of second leonardo tree, inclusive

        private List<List<LPtriple<T>>> cTriples = null;    // c-sub-tree addTriples[] per LP address
        private List<List<LPtriple<T>>> bTriples = null;    // b-sub-tree addTriples[] per LP address
        private string cBounds = string.Empty;     // from LPe1 to LPc1 
        private string bBounds = string.Empty;     // from LPe2 to LPb1

        private LP_Index rootNode = null;

        // Keys are triple.Parent.ToString();
        private Dictionary<string, LPtriple<T>> triplesDict = null;
        /// <summary>
        /// Maps the same parent keys to the element texts of left child, right child and parent,
        /// used to compare trees across instances.
        /// </summary>
        private Dictionary<string, string[]> nodeValuesDict = null;

        private Queue<LP_Index> nodeQueue = null; // for unprocessed leaves
                                                  // constructors

        public LPtree(T[] _m, int _b, int _c)
        {
            // The snapshot keeps later changes to _m out of the stored values and the drawings.
            mSnap = new T[_m.Length];
            _m.CopyTo(mSnap,0);
            b = _b;
            c = _c;
            // The list is shared by all instances and created by the first one.
            if (LPvar.nodeValuesDictList == null)
            {
                LPvar.nodeValuesDictList = new List<Dictionary<string, string[]>>();
            }

            cTriples = new List<List<LPtriple<T>>>();
            bTriples = new List<List<LPtriple<T>>>();
            cBounds = bBounds = string.Empty;
            triplesDict = new Dictionary<string, LPtriple<T>>();
            nodeValuesDict = new Dictionary<string, string[]>();
            rootNode = null;
            nodeQueue = null;

            GenerateTriples();
        }

        private void GenerateTriples()
        {
            triplesDict = new Dictionary<string, LPtriple<T>>();
            rootNode = null;
            // k is the Leonardo order of c.
            int k = LPfn.InvLP(c);

            // Worked case c = 9, b = 15: InvLP(9) = 4, and the c interval yields (3,2), (5,4),
            // (3,7) plus the root triple (9,8) with children (5,4) and (3,7).
            if (c > 1)
            {
                cTriples = IntervalTriples(0, c);
                cBounds = string.Format("[{0}, {1})", 0, c);

                AddNewList(RootTriple(k, c), cTriples);
                rootNode = AddToDictionaries(cTriples, triplesDict);
            }

            // The b root has order k + 1 and its left child sits at LP(k) - 1, which is c - 1 when
            // c is a Leonardo number; with c = 9, b = 15 it is (15,14) with children (9,8) and
            // (5,13), and it replaces rootNode so the walk starts from the whole tree.
            if (b - c > 2)
            {
                bTriples = IntervalTriples(c, b);
                bBounds = string.Format("[{0}, {1})", c, b);

                k++;
                AddNewList(RootTriple(k, b), bTriples);
                rootNode = AddToDictionaries(bTriples, triplesDict);
            }

            // Holds the single starting root for DisplayNodes; it stays empty when neither
            // interval produced triples.
            nodeQueue = new Queue<LP_Index>();
            if (rootNode != null)
            {
                nodeQueue.Enqueue(rootNode);
            }
        }

        /// <summary>
        /// Counts the per-root lists, not the triples inside them.
        /// </summary>
        public int Count { get { return cTriples.Count + bTriples.Count; } }

        /// <summary>
        /// Collects the sub-tree triples inside [lb, ub). The first loop places left children at lb
        /// + LP(i) - 1 for growing i. The second loop then places roots LP(2), LP(3), ... cells after
        /// the last of those and stops before reaching ub.
        /// </summary>
        private List<List<LPtriple<T>>> IntervalTriples(int lb, int ub)
        {
            List<List<LPtriple<T>>> addTriples = new List<List<LPtriple<T>>>();
            int i = 1;
            int L = LPfn.LP(i);
            // LC keeps the last left-child position, which the second loop continues from.
            int LC = lb;

            // Scratch values that every MakeNewTriple call overwrites.
            LPtriple<T> tarr1 = new LPtriple<T>(), tarr2 = new LPtriple<T>();

            while (L < ub)
            {
                i++;
                L = LPfn.LP(i);
                // For lb = 9, ub = 15 this makes (3,11) and (5,13), then stops at L = 9 since 9 +
                // 9 >= 15.
                if (lb + L >= ub)
                {
                    break;
                }
                LC = lb + L - 1;
                MakeNewTriple(i, LC, ref tarr1, ref tarr2, addTriples);
            }

            i = 1;
            int LC0 = LC;
            // Roots go at LC0 + LP(i); with lb = 0, ub = 9 and LC0 = 4 this gives (3,7), and 4 + 5
            // = 9 ends the loop.
            while (LC < ub) // do as many as needed for ub unreachable as leftChild
            {
                i++;
                L = LPfn.LP(i);
                LC = LC0 + L;
                if (LC >= ub)
                {
                    break;
                }
                MakeNewTriple(i, LC, ref tarr1, ref tarr2, addTriples);
            }
            return addTriples;
        }

        /// <summary>
        /// Adds the triple of order i whose parent is at LC as a new list, then extends that list
        /// with the triples of its right subtree, which the loops of IntervalTriples do not reach.
        /// </summary>
        private void MakeNewTriple(int i, int LC, ref LPtriple<T> tarr1, ref LPtriple<T> tarr2,
                                   List<List<LPtriple<T>>> addTriples)
        {
            Queue<LP_Index> roots = new Queue<LP_Index>();
            roots.Enqueue(new LP_Index(LPfn.LP(i), LC));
            tarr1 = null;
            while (roots.Count > 0)
            {
                LP_Index node = roots.Dequeue();
                // j is the order of the node's size; the right child of order j-2 sits just below
                // the parent and the left child of order j-1 ends before the right subtree, so
                // (9,8) gets left (5, 8-3-1 = 4) and right (3, 7).
                int j = LPfn.InvLP(node.LP);
                tarr2 = new LPtriple<T>(node.LP, node.Index,
                                        LPfn.LP(j - 1), node.Index - LPfn.LP(j - 2) - 1,
                                        LPfn.LP(j - 2), node.Index - 1);
                // The first triple opens a new list and its left child is not expanded; later
                // triples extend that list and queue both non-singleton children, so the list
                // grows breadth first.
                if (tarr1 == null)
                {
                    tarr1 = tarr2;
                    AddNewList(tarr1, addTriples);
                }
                else
                {
                    ExtendLastList(addTriples, tarr2);
                    if (!tarr2.LeftChild.Is_Singleton())
                    {
                        roots.Enqueue(tarr2.LeftChild);
                    }
                }
                if (!tarr2.RightChild.Is_Singleton())
                {
                    roots.Enqueue(tarr2.RightChild);
                }
            }
        }

        private void AddNewList(LPtriple<T> triple, List<List<LPtriple<T>>> listOfTriplesLists)
        {
            List<LPtriple<T>> triplesList = new List<LPtriple<T>>();

            triplesList.Add(triple);
            listOfTriplesLists.Add(triplesList);
        }

        private void ExtendLastList(List<List<LPtriple<T>>> listOfTriplesLists, LPtriple<T> triple)
        {
            // Relies on AddNewList having already added the list being extended.
            List<LPtriple<T>> triplesList = listOfTriplesLists[listOfTriplesLists.Count - 1];

            triplesList.Add(triple);
        }

        private LPtriple<T> RootTriple(int i, int k)
        {
            // Parent of order i at k - 1, right child of order i-2 at k - 2, and left child of
            // order i-1 at LP(i-1) - 1, counted from index 0 and not from the interval start.
            int j = LPfn.LP(i - 1);  // j = LP(i-1)
            return new LPtriple<T>(LPfn.LP(i), k - 1, j, j - 1, LPfn.LP(i - 2), k - 2);
        }

        private LP_Index AddToDictionaries(List<List<LPtriple<T>>> listOfTriplesLists, 
                                                                   Dictionary<string, LPtriple<T>> dictionary)
        {
            // GenerateTriples appends the root triple last, so the parent returned below is that
            // root.
            LPtriple<T> triple = null;
            foreach (List<LPtriple<T>> tripleList in listOfTriplesLists)
            {
                foreach (LPtriple<T> t in tripleList)
                {
                    string pKey = t.Parent.ToString();
                    // Dictionary.Add throws if two triples share a parent key.
                    dictionary.Add(pKey, t);
                    // Values are stored as left, right, parent, the order SameElementValues
                    // compares them in.
                    string[] nodeVals = { mSnap[t.LeftChild.Index].ToString(), 
                                          mSnap[t.RightChild.Index].ToString(),
                                          mSnap[t.Parent.Index].ToString()};

                    nodeValuesDict.Add(pKey, nodeVals);
                    triple = t;  // Update the root triple if tripleList  has a next member.
                }
            }
            // returns last added triple's parent, = root, or null 
            return (triple == null ? null : triple.Parent);
        }

        // Display triples, labels and nodes in calle's context
        public void TrySaveAndDisplay(bool dispTriples = false)
        {
            // Nothing is printed when no triples were generated.
            bool noDisplay = (triplesDict.Count <= 0); // no run
            if (!noDisplay)
            {
                // The raw triple lists are printed only when dispTriples is true; the tree drawing
                // below does not depend on it.
                noDisplay |= !dispTriples;
                 if (!noDisplay)
                {
                    noDisplay = (cTriples.Count <= 0);
                    if (!noDisplay) // > 0
                    {
                        DisplayTriples("c", cBounds, cTriples);
                    }

                    noDisplay = (bTriples.Count <= 0);
                    if (!noDisplay) 
                    {
                        DisplayTriples("b", bBounds, bTriples);
                    }
                }

                 // nodeQueue is empty when there is no root or after an earlier drawing has
                 // dequeued it, so the tree part runs at most once per instance.
                 noDisplay = (nodeQueue.Count <= 0);
                if (!noDisplay) // > 0
                {
                    // A tree whose keys and values already appear in a recorded tree is skipped;
                    // otherwise it is recorded first, so later instances with the same values skip
                    // it.
                    noDisplay = InDictionaryList(LPvar.nodeValuesDictList);
                    if (!noDisplay)
                    {
                        LPvar.nodeValuesDictList.Add(nodeValuesDict);

                        DisplayLabels(triplesDict);
                        DisplayNodes(nodeQueue, triplesDict);
                        DisplayDisjointTrees(triplesDict);
                    }
                }
            }
        }

        // internal utilities
        private void DisplayTriples(string name, string bounds, List<List<LPtriple<T>>> listOfTriplesLists)
        {
            // Each inner list prints on its own line, with element values taken from the snapshot.
            Console.WriteLine($"\n{name} sub-tree triples {bounds} :\n");
            foreach (List<LPtriple<T>> tripleList in listOfTriplesLists)
            {
                foreach (LPtriple<T> t in tripleList)
                {
                    Console.Write(t.ToLongString(mSnap));
                    Console.Write(" ");
                }
                Console.WriteLine();
            }
        }

        // See if a tree of identical nodeValues exists in nodeValDictList.
        private bool InDictionaryList(List<Dictionary<string, string[]>> nodeValsDictList)
        {
            // An empty list yields false, so the first tree checked is drawn.
            bool exists = false;

            if (nodeValsDictList.Count > 0) 
            {
                foreach(Dictionary<string,string[]> dict in nodeValsDictList)
		        {
                    if (SubTreeOf(dict))
                    {
                        exists = true;
                        break;
                    }
		        }
            }
            return exists;
        }

        // Test whether nodeValuesdict is a subTree of otherDict
        // Used for identical trees, with same nodeValues organisation in snapshots
        private bool SubTreeOf(Dictionary<string, string[]> otherDict  )
        {
            // Every key here must exist in otherDict with equal values; extra keys in otherDict
            // are allowed, so a smaller tree contained in a recorded larger one counts as present.
            foreach (KeyValuePair<string, string[]> keyVal in nodeValuesDict)
	        {
                if (otherDict.ContainsKey(keyVal.Key))
                {
                    if (!SameElementValues(keyVal.Value, otherDict[keyVal.Key]))
		            {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
	        }
            return true;
        }

        private bool SameElementValues(string[] idxArr1, string[] idxArr2)
        {
            // Exact string comparison of the left, right and parent values.
            return idxArr1[0].Equals(idxArr2[0]) &&
                   idxArr1[1].Equals(idxArr2[1]) &&
                   idxArr1[2].Equals(idxArr2[2]);
        }

        private void DisplayLabels(Dictionary<string, LPtriple<T>> dictionary)
        {
            string elemform = Uvar.elementFormat;
            // The pad width is the longest triple text; a blank of that width is passed to
            // DisplayArray along with the snapshot.
            string widthform =
                      "{0," + MaxTripleWidth(dictionary) + "}";
            string blankEntry = string.Format(widthform, " ");

            Console.WriteLine();
            TypedUfn<T>.DisplayArray("", mSnap, blankEntry);

            foreach (var kvp in dictionary)
            {
                LPtriple<T> triple = kvp.Value;

                // Each row starts with the triple's cached text, then marks L, R and ↑ for left
                // child, right child and parent; lastX is passed by reference so each DisplayStr
                // call continues from the previous one.
                Console.Write(triple.StrRepr);
                int lastX = 0;
                UntypedUfn.SkipOB(out lastX);
                UntypedUfn.DisplayStr(" ", ref lastX, triple.LeftChild.Index);
                Console.Write(elemform, "L");
                UntypedUfn.DisplayStr(" ", ref lastX, triple.RightChild.Index - 1);
                Console.Write(elemform, "R");
                UntypedUfn.DisplayStr(" ", ref lastX, triple.Parent.Index - 2);
                Console.WriteLine(elemform, "↑");
            }
            Console.WriteLine();
        }

        private static int MaxTripleWidth(Dictionary<string, LPtriple<T>> dictionary)
        {
            // Returns 0 for an empty dictionary.
            int maxW = 0;
            foreach (var kvp in dictionary)
            {
                LPtriple<T> triple = kvp.Value;
                if (triple.Width > maxW)
                {
                    maxW = triple.Width;
                }
            }
            return maxW;
        }

        private void DisplayNodes(Queue<LP_Index> nodeQueue, Dictionary<string, LPtriple<T>> dictionary)
        {
            int fromNodeColNum;
            // The start indent is derived from the triple count; 7 triples pass 16.
            int h = UntypedUfn.CeilPof2forTree(2 * dictionary.Count + 2, out fromNodeColNum);

            int lastNodeColNum = 0;
            bool noneInvalid = true;
            Queue<LP_Index> nextNodeQ;
            List<string> singles = new List<string>();

            Console.WriteLine();
            do
            {
                // Each level is indented by h, and nodes on it are separated by the previous
                // level's indent minus 2.
                UntypedUfn.Spaces(h);

                nextNodeQ = new Queue<LP_Index>();
                // Dequeues the queue it was given, so the caller's queue is empty afterwards; the
                // parameter then refers to each next level's queue.
                while (nodeQueue.Count > 0)
                {
                    LP_Index node = nodeQueue.Dequeue();
                    string key = node.ToString();

                    Console.Write(Uvar.elementFormat,
                                            TypedUfn<T>.ElementToString(mSnap, node.Index));
                    UntypedUfn.Spaces(lastNodeColNum - 2);

                    // Only nodes with a triple in the dictionary get children on the next level;
                    // the rest are drawn as leaves.
                    if (dictionary.ContainsKey(key))
                    {
                        LPtriple<T> triple = dictionary[node.ToString()];
                        nextNodeQ.Enqueue(triple.LeftChild);
                        nextNodeQ.Enqueue(triple.RightChild);

                        // Once one triple fails heap order, the result stays Invalid.
                        if (noneInvalid)
                        {
                            noneInvalid = triple.IsValid(mSnap);
                        }
                        // Marks the triple as reached, which DisplayDisjointTrees reads.
                        triple.Displayed = true;
                    }
                    else
                    {
                        if (!node.Is_Singleton())
                        { // special =1, SM singleton 
                            singles.Add(key);
                        }
                    }
                }
                Console.WriteLine("\n\n");

                // Halving h narrows the indent for each deeper level.
                if (nextNodeQ.Count > 0)
                {
                    nodeQueue = nextNodeQ;
                    lastNodeColNum = h;
                    h >>= 1;
                }
            } while (nextNodeQ.Count > 0);

            Console.WriteLine("{0} Leonardo tree\n",
                                  (noneInvalid ? "Valid" : "Invalid"));
        }

        /// <summary>
        /// Draws any triples that the root walk never reached. Each pass takes the last undisplayed
        /// triple as its root. The loop ends because DisplayNodes marks at least that triple as
        /// Displayed.
        /// </summary>
        private void DisplayDisjointTrees(Dictionary<string, LPtriple<T>> dictionary)
        {
            Dictionary<string,LPtriple<T>> subDict;
            Queue<LP_Index> nodeQueue;
            LP_Index root;
            do
            {
                subDict = new Dictionary<string, LPtriple<T>>();
                nodeQueue = new Queue<LP_Index>();
                root = null;

                // Only undisplayed triples go into subDict, so a pass expands no triple drawn
                // before; root becomes the parent of the last undisplayed triple met while
                // enumerating.
                foreach (KeyValuePair<string, LPtriple<T>> kvp in dictionary)
                {
                    LPtriple<T> triple = kvp.Value;
                    if (!triple.Displayed)
                    {
                        subDict.Add(kvp.Key, kvp.Value);
                        root = triple.Parent;
                    }
                }

                if (root != null)
                {
                    nodeQueue.Enqueue(root);
                    DisplayNodes(nodeQueue, subDict);
                }
            } while (root != null);
        }
    }
}
