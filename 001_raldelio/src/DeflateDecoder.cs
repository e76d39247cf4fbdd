internal sealed class DeflateDecoder
{
    public DeflateDecoder()
    {
    }

    /// <summary>
    /// Copies until Read returns 0, which happens only after the final block is exhausted.
    /// </summary>
    public static void Decompress(System.IO.Stream input, System.IO.Stream output)
    {
        byte[] buffer = new byte[4096];
        DeflateDecoder.Reader reader = new DeflateDecoder.Reader(input);
        int read;
        while ((read = reader.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
        }
    }

    public sealed class Reader
    {
        private const int StoredBlock = 2;
        private const int FixedBlock = 8;
        private const int DynamicBlock = 5;
        private const int StoredLengthMask = 36448;
        private const int EndOfBlock = 256;
        private const int MaxLengthSymbol = 285;

        private DeflateDecoder.BitReader bits;
        private w block;
        private bool lastBlock;
        private int storedRemaining;
        private long blockStart;
        private long position;
        private bool finished;
        private int pendingLength;
        private bool blockDone;
        /// <summary>
        /// The window holds recent output so back-references can be resolved, including across Read
        /// calls.
        /// </summary>
        private DeflateDecoder.OutputWindow window = new DeflateDecoder.OutputWindow(32769);
        private int blockType = -1;
        private int pendingDistance = -1;

        public Reader(System.IO.Stream input)
        {
            bits = new DeflateDecoder.BitReader(input);
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new System.ArgumentNullException();
            }
            if (count == 0 || finished)
            {
                return 0;
            }
            int total = 0;
            while (total < count)
            {
                // Headers are read until a block is open or the final block has been consumed.
                // finished then stays true, and later calls return 0.
                while (blockType < 0 && !finished)
                {
                    finished = !ReadBlockHeader();
                }
                if (finished)
                {
                    break;
                }
                int read = ReadBlockData(buffer, offset + total, count - total);
                if (read > 0)
                {
                    total += read;
                }
                else
                {
                    // A block that yields nothing is exhausted, so clearing blockType makes the
                    // next pass read a new header.
                    blockType = -1;
                }
            }
            return total;
        }

        private bool ReadBlockHeader()
        {
            if (lastBlock)
            {
                return false;
            }
            blockStart = bits.BitPosition;
            lastBlock = bits.ReadBits(1) > 0;
            blockType = bits.ReadBits(4);
            if (blockType == StoredBlock)
            {
                bits.AlignToByte();
                // A stored block has no symbols. blockDone is set at once, and its data is copied
                // straight from the byte-aligned stream.
                storedRemaining = bits.ReadBits(16) ^ StoredLengthMask;
                block = null;
                blockDone = true;
            }
            else if (blockType == FixedBlock)
            {
                storedRemaining = 0;
                block = r.wj;
                blockDone = false;
            }
            else if (blockType == DynamicBlock)
            {
                u[] literalCodes, distanceCodes;
                ReadDynamicTables(bits, out literalCodes, out distanceCodes);
                storedRemaining = 0;
                block = r.wt(literalCodes, distanceCodes);
                blockDone = false;
            }
            else
            {
                throw new System.InvalidOperationException();
            }
            position = bits.BitPosition;
            return true;
        }

        private int ReadBlockData(byte[] buffer, int offset, int count)
        {
            int start = offset;
            if (blockType == StoredBlock)
            {
                // When storedRemaining reaches zero, nothing is produced and the method returns 0,
                // which ends the block.
                if (storedRemaining > 0)
                {
                    int length = System.Math.Min(count, storedRemaining);
                    bits.ReadBytes(buffer, offset, length);
                    window.Write(buffer, offset, length);
                    storedRemaining -= length;
                    count -= length;
                    offset += length;
                }
            }
            else if (!blockDone)
            {
                // A copy cut short by a full buffer is resumed here before any new symbol is
                // decoded, so its bytes stay in order.
                if (pendingLength > 0)
                {
                    CopyPending(buffer, ref offset, ref count);
                }
                while (count > 0)
                {
                    int symbol = DecodeSymbol(bits, block.xo);
                    blockDone = symbol == EndOfBlock;
                    if (blockDone)
                    {
                        break;
                    }
                    if (symbol < EndOfBlock)
                    {
                        buffer[offset++] = (byte)symbol;
                        window.WriteByte((byte)symbol);
                        count--;
                    }
                    else if (symbol <= MaxLengthSymbol)
                    {
                        int length = ReadLength(bits, symbol);
                        int distance = ReadDistance(bits, block.xp);
                        // A distance that reaches back before the first byte ever written cannot
                        // be resolved from the window, so the stream is rejected.
                        if (distance > window.TotalWritten)
                        {
                            throw new System.InvalidOperationException();
                        }
                        pendingDistance = distance;
                        pendingLength = length;
                        CopyPending(buffer, ref offset, ref count);
                    }
                }
            }
            position = bits.BitPosition;
            return offset - start;
        }

        /// <summary>
        /// Finishes a back-reference, possibly one left over from an earlier Read call when the
        /// caller's buffer filled. Only min(length, distance) bytes are fetched, because when the
        /// distance is shorter than the length the output repeats with period distance. For
        /// example, distance 2 and length 5 fetches 2 bytes and emits them as 2, 2, then 1.
        /// </summary>
        private void CopyPending(byte[] buffer, ref int offset, ref int count)
        {
            int length = System.Math.Min(pendingLength, count);
            byte[] bytes = window.GetBytes(pendingDistance, System.Math.Min(length, pendingDistance));
            count -= length;
            pendingLength -= length;
            // Each chunk is also written to the window, so TotalWritten and the window position
            // stay in step with the bytes handed to the caller.
            while (length > bytes.Length)
            {
                System.Array.Copy(bytes, 0, buffer, offset, bytes.Length);
                offset += bytes.Length;
                length -= bytes.Length;
                window.Write(bytes, 0, bytes.Length);
            }
            System.Array.Copy(bytes, 0, buffer, offset, length);
            offset += length;
            window.Write(bytes, 0, length);
        }

        /// <summary>
        /// Returns false when the stream ends before count bytes have been skipped.
        /// </summary>
        public bool Skip(int count)
        {
            byte[] buffer = new byte[1024];
            int read;
            while (count > 0 && (read = Read(buffer, 0, System.Math.Min(1024, count))) > 0)
            {
                count -= read;
            }
            return count <= 0;
        }

        public void SkipToEnd()
        {
            byte[] buffer = new byte[1024];
            while (Read(buffer, 0, 1024) > 0)
            {
            }
        }

        /// <summary>
        /// Walks the tree one bit per branch, taking xn on 1 and xm on 0, until a leaf is reached.
        /// Reaching null means the bits match no code.
        /// </summary>
        private static int DecodeSymbol(DeflateDecoder.BitReader reader, v node)
        {
            while (node != null && !node.xk)
            {
                node = reader.ReadBits(1) > 0 ? node.xn : node.xm;
            }
            if (node == null)
            {
                throw new System.InvalidOperationException();
            }
            return node.xl;
        }

        private static int ReadLength(DeflateDecoder.BitReader reader, int symbol)
        {
            int baseLength, extraBits;
            r.ww(symbol, out baseLength, out extraBits);
            if (extraBits > 0)
            {
                return baseLength + reader.ReadBits(extraBits);
            }
            return baseLength;
        }

        private static int ReadDistance(DeflateDecoder.BitReader reader, v tree)
        {
            int code = DecodeSymbol(reader, tree);
            if (code > 29)
            {
                throw new System.InvalidOperationException();
            }
            int baseDistance = r.wn[code];
            int extraBits = r.wo[code];
            if (extraBits > 0)
            {
                return baseDistance + reader.ReadBits(extraBits);
            }
            return baseDistance;
        }

        private void ReadDynamicTables(DeflateDecoder.BitReader reader, out u[] literalCodes, out u[] distanceCodes)
        {
            int literalCount = reader.ReadBits(5) + 257;
            int distanceCount = reader.ReadBits(5) + 1;
            int codeLengthCount = reader.ReadBits(4) + 4;
            if (literalCount > 286)
            {
                throw new System.InvalidOperationException();
            }
            int[] order = r.wk;
            int[] codeLengthLengths = new int[19];
            // Code-length lengths arrive in the order given by the table, and any entry not read
            // stays zero.
            for (int i = 0; i < codeLengthCount; i++)
            {
                codeLengthLengths[order[i]] = reader.ReadBits(3);
            }
            u[] codeLengthCodes = r.wr(codeLengthLengths);
            v codeLengthDecoder = r.wu(codeLengthCodes);
            // Literal and distance lengths come as one sequence. The first literalCount entries
            // are literal lengths and the rest are distance lengths.
            int[] lengths = ReadCodeLengths(reader, codeLengthDecoder, literalCount + distanceCount);
            literalCodes = new u[literalCount];
            for (int i = 0; i < literalCount; i++)
            {
                literalCodes[i].xj = lengths[i];
            }
            r.ws(literalCodes);
            distanceCodes = new u[distanceCount];
            for (int i = 0; i < distanceCount; i++)
            {
                distanceCodes[i].xj = lengths[i + literalCount];
            }
            r.ws(distanceCodes);
        }

        /// <summary>
        /// Decodes count code lengths, where symbols 16 to 18 expand to runs. Each run must fit
        /// inside count or the table is rejected.
        /// </summary>
        private static int[] ReadCodeLengths(DeflateDecoder.BitReader reader, v decoder, int count)
        {
            int[] lengths = new int[count];
            int index = 0;
            while (index < count)
            {
                int symbol = DecodeSymbol(reader, decoder);
                if (symbol < 16)
                {
                    lengths[index] = symbol;
                }
                else if (symbol == 16)
                {
                    int repeat = reader.ReadBits(2) + 3;
                    if (repeat + index > lengths.Length)
                    {
                        throw new System.InvalidOperationException();
                    }
                    for (int j = 0; j < repeat; j++)
                    {
                        lengths[index + j] = lengths[index - 1];
                    }
                    // Subtracting one here offsets the shared index++ below, so index advances by
                    // exactly repeat.
                    index += repeat - 1;
                }
                else if (symbol == 17)
                {
                    // Zero runs only move the index, because a new int array is already all zeros.
                    // Symbol 18 covers 11 to 138 zeros, and symbol 17 covers 3 to 10.
                    int zeros = reader.ReadBits(3) + 3;
                    if (zeros + index > lengths.Length)
                    {
                        throw new System.InvalidOperationException();
                    }
                    index += zeros - 1;
                }
                else if (symbol == 18)
                {
                    int zeros = reader.ReadBits(7) + 11;
                    if (zeros + index > lengths.Length)
                    {
                        throw new System.InvalidOperationException();
                    }
                    index += zeros - 1;
                }
                else
                {
                    throw new System.InvalidOperationException();
                }
                index++;
            }
            return lengths;
        }
    }

    private sealed class BitReader
    {
        private uint bitBuffer;
        private int bitsUsed;
        private int bitsLoaded;
        private System.IO.Stream stream;
        internal long BitPosition;

        internal BitReader(System.IO.Stream input)
        {
            stream = input;
        }

        /// <summary>
        /// Bits are taken least-significant first. Whole bytes are appended above the bits already
        /// loaded until enough are available.
        /// </summary>
        internal int ReadBits(int count)
        {
            // BitPosition is advanced up front, so it counts requested bits even if the read then
            // throws.
            BitPosition += count;
            int needed = count - (bitsLoaded - bitsUsed);
            while (needed > 0)
            {
                // ReadByte returns -1 at end of stream, and the checked cast turns that into an
                // OverflowException instead of loading bogus bits.
                bitBuffer |= checked((uint)stream.ReadByte()) << bitsLoaded;
                bitsLoaded += 8;
                needed -= 8;
            }
            int value = (int)(bitBuffer >> bitsUsed) & ((1 << count) - 1);
            bitsUsed += count;
            if (bitsLoaded == bitsUsed)
            {
                bitsUsed = bitsLoaded = 0;
                bitBuffer = 0u;
            }
            else if (bitsUsed >= 8)
            {
                bitBuffer >>= bitsUsed;
                bitsLoaded -= bitsUsed;
                bitsUsed = 0;
            }
            return value;
        }

        /// <summary>
        /// Drops the unread bits of the current byte but still counts them in BitPosition, so
        /// positions stay comparable across the alignment.
        /// </summary>
        internal void AlignToByte()
        {
            if (bitsLoaded != bitsUsed)
            {
                BitPosition += bitsLoaded - bitsUsed;
            }
            bitsLoaded = bitsUsed = 0;
            bitBuffer = 0u;
        }

        /// <summary>
        /// Raw byte reads bypass the bit buffer, so they are only allowed while no loaded bits are
        /// pending. A short read throws after BitPosition has already counted the bytes that did
        /// arrive.
        /// </summary>
        internal void ReadBytes(byte[] buffer, int offset, int count)
        {
            if (bitsLoaded != bitsUsed)
            {
                throw new System.InvalidOperationException();
            }
            int read = stream.Read(buffer, offset, count);
            BitPosition += read << 3;
            if (read != count)
            {
                throw new System.InvalidOperationException();
            }
        }
    }

    private sealed class OutputWindow
    {
        private byte[] buffer;
        private int position;
        internal int Size;
        internal long TotalWritten;

        internal OutputWindow(int size)
        {
            Size = size;
            buffer = new byte[size];
        }

        internal void WriteByte(byte value)
        {
            buffer[position++] = value;
            if (position >= Size)
            {
                position = 0;
            }
            TotalWritten++;
        }

        /// <summary>
        /// Only the last Size bytes matter for back-references. A write of Size or more bytes keeps
        /// just its tail and restarts at index 0.
        /// </summary>
        internal void Write(byte[] source, int offset, int count)
        {
            TotalWritten += count;
            if (count >= Size)
            {
                System.Array.Copy(source, offset + count - Size, buffer, 0, Size);
                position = 0;
                return;
            }
            // A write that runs past the end is split. For example, with Size 10, position 8 and
            // count 5, two bytes go to 8..9 and three go to 0..2, leaving position 3.
            if (position + count > Size)
            {
                int first = Size - position;
                int rest = position + count - Size;
                System.Array.Copy(source, offset, buffer, position, first);
                System.Array.Copy(source, offset + first, buffer, 0, rest);
                position = rest;
                return;
            }
            System.Array.Copy(source, offset, buffer, position, count);
            position += count;
            if (position == Size)
            {
                position = 0;
            }
        }

        /// <summary>
        /// Returns bytes starting distance back from the write position. The caller keeps length no
        /// greater than distance.
        /// </summary>
        internal byte[] GetBytes(int distance, int length)
        {
            byte[] result = new byte[length];
            // The start lies before index 0, so it wraps to the tail. For example, with Size 10,
            // position 3 and distance 5, reading begins at index 8.
            if (position < distance)
            {
                int first = distance - position;
                if (first >= length)
                {
                    System.Array.Copy(buffer, Size - first, result, 0, length);
                }
                else
                {
                    System.Array.Copy(buffer, Size - first, result, 0, first);
                    System.Array.Copy(buffer, 0, result, first, length - first);
                }
            }
            else
            {
                System.Array.Copy(buffer, position - distance, result, 0, length);
            }
            return result;
        }
    }
}
