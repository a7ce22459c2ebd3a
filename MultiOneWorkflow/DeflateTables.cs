/*
 * Builds the Deflate lookup tables and the Huffman code machinery used to compress and decompress
 * with them. A static constructor fills the length and distance base and extra-bit tables, assigns
 * the fixed literal/length and distance codes, and turns those codes into decode trees held in
 * Tables. Frequencies become length-limited code lengths through HuffmanBuilder, AssignCodes turns
 * lengths into canonical codes, and BuildTree turns codes into a bit-by-bit decode tree.
 * GetLengthCode, GetDistanceCode and RunLengthEncode map match lengths, distances and code-length
 * lists onto Deflate's symbol alphabets.
 */
using System;

internal sealed class DeflateTables
{
    /// <summary>
    /// Fixed literal/length codes, one per symbol 0 to 287; in every IndexRange here Start holds
    /// the code bits and End holds the code's bit length.
    /// </summary>
    internal static IndexRange[] LiteralCodes;
    /// <summary>
    /// Fixed distance codes for symbols 0 to 31, each 5 bits long.
    /// </summary>
    internal static IndexRange[] DistanceCodes;
    internal static HuffmanTables Tables;
    /// <summary>
    /// Deflate's order for the lengths of the code-length alphabet in a dynamic block header.
    /// </summary>
    internal static readonly int[] CodeLengthOrder;
    internal static readonly int[] LengthBase;
    internal static readonly int[] LengthExtraBits;
    internal static readonly int[] DistanceBase;
    internal static readonly int[] DistanceExtraBits;

    /// <summary>
    /// Tables is built last because CreateTables reads LiteralCodes and DistanceCodes, which must
    /// already be filled.
    /// </summary>
    static DeflateTables()
    {
        #region Fill in static Huffman tree data for decompressing Huffman trees
        CodeLengthOrder = new int[]
        {
            16, 17, 18, 0, 8, 7, 9, 6,
            10, 5, 11, 4, 12, 3, 13, 2,
            14, 1, 15
        };
        #endregion

        #region Fill in static tree data for decompressing other stuff (length, dist)
        {
            // Must stay sorted ascending, since GetLengthCode binary-searches it; index i belongs
            // to length symbol 257 + i.
            LengthBase = new int[29];

            LengthBase[0] = 3;

            LengthBase[1] = 4;
            LengthBase[2] = 5;
            LengthBase[3] = 6;

            LengthBase[4] = 7;
            LengthBase[5] = 8;
            LengthBase[6] = 9;

            LengthBase[7] = 10;
            LengthBase[8] = 11;
            LengthBase[9] = 13;

            LengthBase[10] = 15;
            LengthBase[11] = 17;
            LengthBase[12] = 19;

            LengthBase[13] = 23;
            LengthBase[14] = 27;
            LengthBase[15] = 31;

            LengthBase[16] = 35;
            LengthBase[17] = 43;
            LengthBase[18] = 51;

            LengthBase[19] = 59;
            LengthBase[20] = 67;
            LengthBase[21] = 83;

            LengthBase[22] = 99;
            LengthBase[23] = 115;
            LengthBase[24] = 131;

            LengthBase[25] = 163;
            LengthBase[26] = 195;
            LengthBase[27] = 227;

            LengthBase[28] = 258;


            LengthExtraBits = new int[29];
            int extra = 0;

            // Starts at 8 and stops before 28, so indexes 0 to 7 and 28 (length 258) keep 0 extra
            // bits; 8 to 11 get 1, 12 to 15 get 2, and so on up to 5 for 24 to 27.
            for (int i = 8; i < (28); i++)
            {
                if (i % 4 == 0)
                {
                    extra++;
                }

                LengthExtraBits[i] = extra;
            }
        }

        {
            DistanceBase = new int[]
            {
                1, 2, 3, 4, 5, 7, 9, 13,
                17, 25, 33, 49, 65, 97, 129, 193,
                257, 385, 513, 769, 1025, 1537, 2049, 3073,
                4097, 6145, 8193, 12289, 16385, 24577
            };
            int u = 4;
            int v = 0;

            DistanceExtraBits = new int[30];

            // Indexes 0 to 3 keep 0 extra bits; from 4 each pair shares a count, so 4 and 5 get 1
            // and 28 and 29 get 13.
            while (u < 30)
            {
                if (u % 2 == 0)
                {
                    v++;
                }

                DistanceExtraBits[u] = v;
                u++;
            }
        }
        #endregion

        #region Construct fixed Huffman trees

        #region Fixed tree used for decoding literal/length codes (from the Deflate RFC)
        {
            LiteralCodes = new IndexRange[288];
            int i = 0;

            // Tokens 0 through 143 normal byte data; 8-bits.
            while (i <= 143)
            {
                LiteralCodes[i].Start = (0x30 + i);
                LiteralCodes[i].End = 0x8;

                i++;
            }

            // Tokens 144 through 255 normal byte data; 9-bits.
            while (i <= 255)
            {
                LiteralCodes[i].Start = (0x190 + i - 144);
                LiteralCodes[i].End = 0x9;

                i++;
            }

            // Tokens 256 through 279; 7-bits.
            while (i <= 279)
            {
                LiteralCodes[i].Start = (0x0 + i - 256);
                LiteralCodes[i].End = 0x7;

                i++;
            }

            // Tokens 280 through 287; 8-bits.
            while (i <= 287)
            {
                LiteralCodes[i].Start = (0xC0 + i - 280);
                LiteralCodes[i].End = 0x8;

                i++;
            }
        }
        #endregion

        #region Fixed tree used for decoding distance codes (from the Deflate RFC)
        DistanceCodes = new IndexRange[32];
        for (int i = 0; i != 32; i++)
        {
            DistanceCodes[i].Start = i;
            DistanceCodes[i].End = 5;
        }
        #endregion
        #endregion

        #region Fixed Huffman trees and decoder pairs
        Tables = CreateTables(LiteralCodes, DistanceCodes);
        #endregion
    }

    /// <summary>
    /// Sums lengths[i] * weights[i] over the length of lengths, so weights must be at least as
    /// long.
    /// </summary>
    internal static int DotProduct(int[] lengths, int[] weights)
    {
        int len = 0;

        for (int i = 0; (i < lengths.Length); i++)
        {
            len = (len + (lengths[i] * weights[i]));
        }

        return len;
    }

    /// <summary>
    /// Gives the bit cost of symbol counts under the fixed codes, extra bits excluded; literals may
    /// have up to 288 entries and dists up to 32.
    /// </summary>
    internal static int CostOfCodes(int[] literals, int[] dists)
    {
        int len = 0;

        for (int i = 0; i < literals.Length; i++)
        {
            len = (len + (literals[i] * LiteralCodes[i].End));
        }

        for (int i = 0; (i < dists.Length); i++)
        {
            len = (len + (dists[i] * DistanceCodes[i].End));
        }

        return len;
    }

    /// <summary>
    /// Copies the lengths into End and leaves Start for AssignCodes to fill with canonical code
    /// values.
    /// </summary>
    internal static IndexRange[] CreateCodes(int[] lengths)
    {
        IndexRange[] temp = new IndexRange[lengths.Length];
        for (int i = 0; (i < lengths.Length); i++)
        {
            temp[i].End = lengths[i];
        }

        AssignCodes(temp);

        return temp;
    }

    /// <summary>
    /// Assigns canonical Huffman codes: shorter codes come first, and codes of equal length run
    /// consecutively in symbol order. codes must not be empty. For lengths {2,1,3,3}, nextCode
    /// becomes 0 for 1 bit, 2 for 2 bits and 6 for 3 bits, so the symbols get 10, 0, 110 and 111.
    /// </summary>
    internal static void AssignCodes(IndexRange[] codes)
    {
        int maxLength = codes[0].End;
        for (int i = 1; (i < codes.Length); i++)
        {
            if (maxLength < codes[i].End)
            {
                maxLength = codes[i].End;
            }
        }

        int[] lengthCounts = new int[maxLength + 1];
        for (int i = 0; (i < codes.Length); i++)
        {
            lengthCounts[codes[i].End]++;
        }

        int[] nextCode = new int[maxLength + 1];
        int code = 0;

        // Zero-length entries are unused symbols; clearing their count keeps them from shifting
        // the first code of length 1.
        lengthCounts[0] = 0;
        for (int bits = 1; (bits <= maxLength); bits++)
        {
            code = ((code + lengthCounts[bits - 1]) << 1);
            nextCode[bits] = code;
        }

        int length;
        for (int i = 0; (i < codes.Length); i++)
        {
            length = codes[i].End;
            if (length != 0)
            {
                codes[i].Start = nextCode[length];
                nextCode[length]++;
            }
        }
    }

    /// <summary>
    /// Builds one decode tree from each code set and stores them in lc and ld.
    /// </summary>
    internal static HuffmanTables CreateTables(IndexRange[] huffman, IndexRange[] distances)
    {
        return new HuffmanTables
        {
            lc = BuildTree(huffman),
            ld = BuildTree(distances)
        };
    }

    /// <summary>
    /// Packs only symbols with a nonzero length, keeping each symbol's original index, then grows
    /// the tree from the root at code 0, depth 0. With no used symbols the root has no children.
    /// </summary>
    internal static DecodeTree BuildTree(IndexRange[] codeLengths)
    {
        int _index = 0;
        SymbolCode[] pairs = new SymbolCode[codeLengths.Length];

        #region Generate initial list
        for (int i = 0; (i < codeLengths.Length); i++)
        {
            if (codeLengths[i].End <= 0)
            {
                continue;
            }

            pairs[_index] = new SymbolCode();

            pairs[_index].Code = codeLengths[i];
            pairs[_index].Symbol = (ushort)i;

            _index++;
        }
        #endregion

        return BuildNode(pairs, _index, 0, 0);
    }

    /// <summary>
    /// Splits the pairs at each depth by their next bit, read from the most significant end of each
    /// code. A pair whose whole code equals the path so far makes this node a leaf: ky is set, the
    /// symbol goes into kz, and no children are built. Otherwise zero-bit pairs go to la and
    /// one-bit pairs to lb.
    /// </summary>
    private static DecodeTree BuildNode(SymbolCode[] pairs, int numPairs, int code, int depth)
    {
        SymbolCode[] zeros = new SymbolCode[numPairs];
        SymbolCode[] ones = new SymbolCode[numPairs];
        DecodeTree node = new DecodeTree();
        SymbolCode pair;
        int zeroCount;
        int oneCount;

        node.ky = false;
        zeroCount = 0;
        oneCount = 0;
        for (int i = 0; i < numPairs; i++)
        {
            pair = pairs[i];
            if ((pair.Code.End == depth) && (pair.Code.Start == code))
            {
                node.ky = true;
                node.kz = pair.Symbol;
            }
            else if (((pair.Code.Start >> ((pair.Code.End - depth) - 1)) & 1) != 0)
            {
                ones[oneCount++] = pair;
            }
            else
            {
                zeros[zeroCount++] = pair;
            }
        }

        if (!node.ky)
        {
            if (zeroCount > 0)
            {
                node.la = BuildNode(zeros, zeroCount, code << 1, depth + 1);
            }
            if (oneCount > 0)
            {
                node.lb = BuildNode(ones, oneCount, ((code << 1) | 1), depth + 1);
            }
        }

        return node;
    }

    internal static void GetLengthInfo(int code, out int baseLength, out int extraBits)
    {
        baseLength = LengthBase[(code - 257)];
        extraBits = LengthExtraBits[(code - 257)];
    }

    /// <summary>
    /// Expects a length of 3 to 258. A miss in the binary search gives the complement of the
    /// insertion point, and subtracting one picks the largest base not above length. Length 14
    /// falls between 13 (index 9) and 15, giving code 266, extraValue 1 and extraBits 1.
    /// </summary>
    internal static void GetLengthCode(int length, out int code, out int extraValue, out int extraBits)
    {
        int index = Array.BinarySearch(LengthBase, length);

        if (index < 0)
        {
            index = ((~index) - 1);
        }

        code = (index + 257);
        extraValue = (length - LengthBase[index]);
        extraBits = LengthExtraBits[index];
    }

    /// <summary>
    /// Works like GetLengthCode but without an offset: distance 6 falls between bases 5 (index 5)
    /// and 7, giving code 5, extraValue 1 and extraBits 1.
    /// </summary>
    internal static void GetDistanceCode(int distance, out int code, out int extraValue, out int extraBits)
    {
        int index = Array.BinarySearch(DistanceBase, distance);

        if (index < 0)
        {
            index = ((~index) - 1);
        }

        code = index;
        extraBits = DistanceExtraBits[index];
        extraValue = (distance - DistanceBase[index]);
    }

    internal static int[] BuildLimitedLengths(int[] frequencies, int maxBits)
    {
        return HuffmanBuilder.BuildHuffmanCodes(frequencies, maxBits);
    }

    /// <summary>
    /// Caps lengths at 15 bits, Deflate's limit for literal/length and distance codes.
    /// </summary>
    internal static int[] BuildCodeLengths(int[] frequencies)
    {
        return HuffmanBuilder.BuildHuffmanCodes(frequencies, 15);
    }

    /// <summary>
    /// Extra-bit counts for code-length symbols 16, 17 and 18; any other symbol has none.
    /// </summary>
    internal static int RepeatExtraBits(int code)
    {
        switch (code)
        {
            case 0x10:
                return 2;
            case 0x11:
                return 3;
            case 0x12:
                return 7;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Emits each repeat symbol followed by its extra value as a separate entry.
    /// </summary>
    internal static int[] RunLengthEncode(int[] lengths, int offset, int count)
    {
        BitWriter writer = new BitWriter();

        for (int pos = 0; pos < count; )
        {
            int current = lengths[offset + pos];

            if (current == 0)
            {
                int run = 0;

                do
                {
                    run++;
                } while ((((pos + run) < count) && (run < 138)) && (lengths[offset + pos + run] == 0));

                // Runs of one or two zeros are emitted as plain zeros; 3 to 10 use 17 with run -
                // 3, and 11 to 138 use 18 with run - 11.
                if (run < 3)
                {
                    if (run >= 1)
                    {
                        writer.kv(0);
                    }
                    if (run >= 2)
                    {
                        writer.kv(0);
                    }
                }
                else
                {
                    if (run < 11)
                    {
                        writer.kv(17);
                        writer.kv(run - 3);
                    }
                    else
                    {
                        writer.kv(18);
                        writer.kv(run - 11);
                    }
                }

                pos += run;

                continue;
            }

            int value = lengths[offset + pos++];

            writer.kv(value);

            int repeat = 0;
            // At most 6 copies follow the emitted value, the most symbol 16 can express. For
            // {5,5,5,5,5} the 5 is written, then 16 with 1, covering all five.
            while (((pos + repeat) < count) && (repeat < 6) && (lengths[offset + pos + repeat] == value))
            {
                repeat++;
            }

            // Fewer than 3 copies are not consumed here, so the next pass writes them one at a
            // time.
            if (repeat >= 3)
            {
                writer.kv(16);
                writer.kv(repeat - 3);
                pos += repeat;
            }
        }

        return writer.kv();
    }

    private sealed class HuffmanBuilder
    {
        /// <summary>
        /// Sorts frequencies ascending with the symbols carried along, drops zero-frequency
        /// symbols, computes lengths for the rest and writes each back under its symbol. Unused
        /// symbols get length 0, and a single used symbol gets length 1, since a tree with one leaf
        /// has no depth.
        /// </summary>
        internal static int[] BuildHuffmanCodes(int[] frequencies, int maxBits)
        {
            int[] symbols = new int[frequencies.Length];
            int[] sorted = new int[frequencies.Length];

            for (int s = 0; s < symbols.Length; s++)
            {
                symbols[s] = s;
            }

            Array.Copy(frequencies, sorted, (frequencies.Length));
            Array.Sort(sorted, symbols);

            int firstUsed = 0;
            while ((firstUsed < sorted.Length) && (sorted[firstUsed] == 0))
            {
                firstUsed++;
            }

            int[] used = new int[(sorted.Length - firstUsed)];

            Array.Copy(sorted, firstUsed, used, 0, used.Length);

            int[] lengths = ((used.Length == 0) ? (new int[0]) : (((used.Length == 1) ? (new int[] { 1 }) : (PackageMerge(used, maxBits)))));

            int[] temp = new int[frequencies.Length];
            for (int p = 0; p < lengths.Length; p++)
            {
                temp[symbols[p + firstUsed]] = lengths[p];
            }

            return temp;
        }

        /// <summary>
        /// Runs package-merge on ascending frequencies. Each level merges the original items with
        /// packages made by pairing neighbours from the level below. Then it walks back from the
        /// top level, taking 2 * (count - 1) items first; each item that matches the next symbol's
        /// frequency adds one bit to that symbol, and the packages counted decide how many items to
        /// take one level down.
        /// </summary>
        private static int[] PackageMerge(int[] frequencies, int maxBits)
        {
            int count = frequencies.Length;
            int[][] levels = new int[maxBits][];
            levels[0] = frequencies;

            int[] packages = new int[frequencies.Length / 2];

            for (int z = 0; z < packages.Length; z++)
            {
                packages[z] = (frequencies[(z * 2)] + frequencies[((z * 2) + 1)]);
            }

            for (int level = 1; level < maxBits; level++)
            {
                int[] merged = Merge(packages, frequencies);

                levels[level] = merged;
                packages = new int[merged.Length / 2];

                for (int z = 0; z < packages.Length; z++)
                {
                    packages[z] = (merged[(z * 2)] + merged[((z * 2) + 1)]);
                }
            }

            int[] lengths = new int[count];
            int selected = count - 1;

            for (int level = (maxBits - 1); level >= 0; level--)
            {
                int[] items = levels[level];
                int packageCount = 0;
                int symbol = 0;

                // For {1,1,2,4} with maxBits 3 the top level is {1,1,2,2,4,4,10}; taking 6 items,
                // then 4 from {1,1,2,2,4,6}, then 2 from {1,1,2,4} gives lengths {3,3,2,1}.
                for (int item = 0; item < selected * 2; item++)
                {
                    if ((symbol < frequencies.Length) && (frequencies[symbol] == items[item]))
                    {
                        lengths[symbol]++;
                        symbol++;
                    }
                    else
                    {
                        packageCount++;
                    }
                }

                selected = packageCount;
            }

            return lengths;
        }

        /// <summary>
        /// Merges two ascending arrays; on equal values the item from second comes first, so an
        /// original frequency precedes a package of the same weight.
        /// </summary>
        private static int[] Merge(int[] first, int[] second)
        {
            int firstIndex = 0;
            int secondIndex = 0;
            int[] merged = new int[first.Length + second.Length];

            int target = 0;
            while ((firstIndex < first.Length) && (secondIndex < second.Length))
            {
                if (first[firstIndex] < second[secondIndex])
                {
                    merged[target++] = first[firstIndex++];
                }
                else
                {
                    merged[target++] = second[secondIndex++];
                }
            }

            for (; firstIndex < first.Length; firstIndex++)
            {
                merged[target++] = first[firstIndex];
            }

            for (; secondIndex < second.Length; secondIndex++)
            {
                merged[target++] = second[secondIndex];
            }

            return merged;
        }
    }

    /// <summary>
    /// Pairs a symbol number with its code, using the same Start and End layout as the code tables.
    /// </summary>
    private struct SymbolCode
    {
        internal IndexRange Code;
        internal ushort Symbol;
    }
}
