using System;
using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// A fixed-size bitset packed into 32-bit words.
    /// </summary>
    internal sealed class BitSet
    {
        // Same packing as BitArray: bit i lives at word i/32, offset i%32.
        private uint[] _words;
        private long _length;

        internal BitSet(DBIO dbIO, long totalLength)
        {
            _length = totalLength;
            // Rounds up to whole words: 70 bits need 2 + 1 = 3 words, while 64 bits need exactly
            // 2.
            _words = new uint[totalLength / 32 + (totalLength % 32 == 0 ? 0 : 1)];
            Array.Clear(_words, 0, _words.Length);
        }

        internal long Low() => _length;

        internal void Set(DBIO dbIO, long pos)
        {
            long w = pos / 32;
            int off = (int)(pos & 31);
            uint mask = 1u << off;
            _words[w] |= mask;
        }

        internal void Clear(DBIO dbIO, long pos)
        {
            long w = pos / 32;
            int off = (int)(pos & 31);
            uint mask = 1u << off;
            _words[w] &= ~mask;
        }

        internal void ClearAll()
        {
            for (long i = 0L; i < _words.Length; i++)
                _words[i] = 0;
        }

        /// <summary>
        /// Enumerate positions of all set bits in a single forward pass, skipping zero words instantly via word-level comparison.
        /// </summary>
        internal IEnumerable<long> SetBitPositions(DBIO dbIO)
        {
            dbIO.setBitPositions.StartOrWait();
            for (long w = 0L; w< _words.Length; w++)
            {
                if (_words[w] == 0u)
                    continue;
                // Copied to a local, so the bits left in this word come from the value read here.
                uint word = _words[w];
                // Walk the bits in this word LSB-first.
                uint mask = 1u;
                for (int bit = 0; bit< 32; bit++, mask<<= 1)
                {
                    if ((word & mask) == 0u)
                        continue;
                    // D runs before each yield and C after the caller resumes, so the caller's
                    // loop body runs between them.
                    dbIO.setBitPositions.Done();
                    // For example, word 2 bit 5 gives 2 * 32 + 5 = 69.
                    yield return w * 32L + bit;
                    dbIO.setBitPositions.StartOrWait();
                }
            }
            // Pairs with the StartOrWait at the start, and also runs when no bit is set.
            dbIO.setBitPositions.Done();
        }
    }
}
