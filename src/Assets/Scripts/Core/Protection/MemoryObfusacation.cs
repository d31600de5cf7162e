/*
 * Four value wrappers keep a number in their fields only in altered form and restore it whenever
 * Value is read. SFloat, SInt2 and SLong store the number plus an offset drawn from Random and
 * subtract the offset back on read. SInt stores a bit permutation of the number and reverses it on
 * read. Every arithmetic operator reads both operands' Value, computes on plain numbers and builds
 * a new wrapper, so each result gets a freshly drawn offset or is shuffled again.
 */
using UnityEngine;

namespace Assets.Scripts.Core.Protection
{
    /// <summary>
    /// Used to hide current value in memory
    /// </summary>
    public struct SFloat
    {
        private float offset;
        private float value;


        /// <summary>
        /// Example: writing 10 with a drawn factor of 0.8 gives an offset of -8 and a stored field
        /// of 2, and reading returns 2 - (-8) = 10.
        /// </summary>
        public SFloat(float value = 0)
        {
            this.offset = NewOffset(value);
            this.value = value + this.offset;
        }

        /// <summary>
        /// The setter draws a new offset every time, so the stored field changes even when the same
        /// number is written again.
        /// </summary>
        public float Value { get { return this.value - this.offset; } set { this.offset = NewOffset(value); this.value = value + this.offset; } }

        /// <summary>
        /// Offset of opposite sign within half to full magnitude, so both the sum and its reversal are exact
        /// </summary>
        private static float NewOffset(float value)
        {
            // Infinity gets offset 0 because adding an opposite infinity would turn the stored sum
            // into NaN.
            return float.IsInfinity(value) ? 0f : -value * Random.Range(0.5f, 1f);
        }

        /// <summary>
        /// Zeroing both fields makes Value read 0, and because this is a struct, only the copy the
        /// method is called on changes.
        /// </summary>
        public void Dispose()
        {
            this.offset = 0;
            this.value = 0;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        #region operator overloading

        /// <summary>
        /// The float overloads accept a plain number only as the right operand, and no conversion
        /// from float to SFloat is declared, so an expression such as 2f + s does not compile.
        /// </summary>
        public static SFloat operator +(SFloat f1, SFloat f2) { return new SFloat(f1.Value + f2.Value); }

        public static SFloat operator -(SFloat f1, SFloat f2) { return new SFloat(f1.Value - f2.Value); }

        public static SFloat operator *(SFloat f1, SFloat f2) { return new SFloat(f1.Value * f2.Value); }

        public static SFloat operator /(SFloat f1, SFloat f2) { return new SFloat(f1.Value / f2.Value); }

        public static SFloat operator +(SFloat f1, float f2) { return new SFloat(f1.Value + f2); }

        public static SFloat operator -(SFloat f1, float f2) { return new SFloat(f1.Value - f2); }

        public static SFloat operator *(SFloat f1, float f2) { return new SFloat(f1.Value * f2); }

        public static SFloat operator /(SFloat f1, float f2) { return new SFloat(f1.Value / f2); }

        #endregion
    }

    /// <summary>
    /// Used to hide current value in memory
    /// </summary>
    public struct SInt
    {
        private int _value;

        public SInt(int value = 0)
        {
            // A struct constructor must assign every field before it can call an instance method
            // such as Shuffle, which is why the field is set to 0 first.
            _value = 0;
            _value = Shuffle(value);
        }

        public int Value
        {
            get
            {
                return Unshuffle(_value);
            }

            set
            {
                _value = Shuffle(value);
            }
        }

        /// <summary>
        /// Interleaves the bits
        /// </summary>
        private int Shuffle(int x)
        {
            // swap 8-bit blocks
            int mask = (x ^ (x >> 8)) & 0x0000FF00;
            // Each step is a masked XOR swap: mask marks the positions where a bit group differs
            // from the group k places above it, and XORing x with both mask and mask shifted left
            // by k exchanges the two groups.
            x = x ^ mask ^ (mask << 8);
            // swap 4-bit blocks
            mask = (x ^ (x >> 4)) & 0x00F000F0;
            x = x ^ mask ^ (mask << 4);
            // swap 2-bit blocks
            mask = (x ^ (x >> 2)) & 0x0C0C0C0C;
            x = x ^ mask ^ (mask << 2);

            // swap single bits
            mask = (x ^ (x >> 1)) & 0x22222222;
            x = x ^ mask ^ (mask << 1);

            // The fixed XOR comes after the swaps here and first in Unshuffle, keeping the two
            // methods in mirror order.
            x = x ^ 0x55555555;
            return x;
        }

        /// <summary>
        /// Does the opposite to shuffle -> unshuffles the bit representation
        /// </summary>
        private int Unshuffle(int x)
        {
            // Unshuffle runs Shuffle's steps in reverse order. Each swap step is its own inverse,
            // and no mask reaches the sign bit, so Unshuffle(Shuffle(x)) returns x for every int.
            x = x ^ 0x55555555;

            // swap single bits
            int mask = (x ^ (x >> 1)) & 0x22222222;
            x = x ^ mask ^ (mask << 1);

            // swap 2-bit blocks
            mask = (x ^ (x >> 2)) & 0x0C0C0C0C;
            x = x ^ mask ^ (mask << 2);

            // swap 4-bit blocks
            mask = (x ^ (x >> 4)) & 0x00F000F0;
            x = x ^ mask ^ (mask << 4);

            // swap 8-bit blocks
            mask = (x ^ (x >> 8)) & 0x0000FF00;
            x = x ^ mask ^ (mask << 8);

            return x;
        }

        public void Dispose()
        {
            _value = 0;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        #region operator overloading

        /// <summary>
        /// ++ builds a new SInt instead of changing its operand, so x++ reassigns the variable with
        /// a newly shuffled value.
        /// </summary>
        public static SInt operator ++(SInt f1) { return new SInt(f1.Value + 1); }
        public static SInt operator +(SInt f1, SInt f2) { return new SInt(f1.Value + f2.Value); }
        public static SInt operator -(SInt f1, SInt f2) { return new SInt(f1.Value - f2.Value); }
        public static SInt operator *(SInt f1, SInt f2) { return new SInt(f1.Value * f2.Value); }
        public static SInt operator /(SInt f1, SInt f2) { return new SInt(f1.Value / f2.Value); }

        // Implicit - widening conversions
        public static implicit operator SInt(int value)
        {
            // Conversion is implicit in both directions, so SInt and int mix in expressions, and a
            // mixed operation is carried out on int.
            return new SInt(value);
        }

        public static implicit operator int(SInt x)
        {
            return x.Value;
        }
        #endregion
    }

    /// <summary>
    /// Used to hide current value in memory
    /// </summary>
    public struct SInt2
    {
        private int offset;
        private int value;

        public SInt2(int value = 0)
        {
            // The offset is drawn only here, from -1000 to 999 because the int overload of
            // Random.Range excludes its upper bound. Unlike SFloat, the setter keeps this offset.
            this.offset = Random.Range(-1000, 1000);
            this.value = value + this.offset;
        }

        /// <summary>
        /// new SInt2() and default(SInt2) skip this constructor and leave the offset at 0, so the
        /// field then holds the plain number. If the sum overflows in an unchecked context, the
        /// subtraction on read wraps back to the same number.
        /// </summary>
        public int Value { get { return this.value - this.offset; } set { this.value = value + this.offset; } }

        public void Dispose()
        {
            this.offset = 0;
            this.value = 0;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        #region operator overloading

        public static SInt2 operator +(SInt2 f1, SInt2 f2) { return new SInt2(f1.Value + f2.Value); }
        public static SInt2 operator -(SInt2 f1, SInt2 f2) { return new SInt2(f1.Value - f2.Value); }
        public static SInt2 operator *(SInt2 f1, SInt2 f2) { return new SInt2(f1.Value * f2.Value); }
        public static SInt2 operator /(SInt2 f1, SInt2 f2) { return new SInt2(f1.Value / f2.Value); }
        /// <summary>
        /// % follows the same pattern as the other operators: compute on plain numbers, then give
        /// the result a new offset.
        /// </summary>
        public static SInt2 operator %(SInt2 f1, SInt2 f2) { return new SInt2(f1.Value % f2.Value); }

        public static SInt2 operator +(SInt2 f1, int f2) { return new SInt2(f1.Value + f2); }
        public static SInt2 operator -(SInt2 f1, int f2) { return new SInt2(f1.Value - f2); }
        public static SInt2 operator *(SInt2 f1, int f2) { return new SInt2(f1.Value * f2); }
        public static SInt2 operator /(SInt2 f1, int f2) { return new SInt2(f1.Value / f2); }
        public static SInt2 operator %(SInt2 f1, int f2) { return new SInt2(f1.Value % f2); }

        /// <summary>
        /// ++ and -- return a new value with a new offset rather than changing the operand.
        /// </summary>
        public static SInt2 operator ++(SInt2 f1) { return new SInt2(f1.Value + 1); }
        public static SInt2 operator --(SInt2 f1) { return new SInt2(f1.Value - 1); }

        #endregion
    }

    /// <summary>
    /// Used to hide current value in memory
    /// </summary>
    public struct SLong
    {
        private long _offset;
        private long _value;

        public SLong(long value = 0)
        {
            // The offset comes from the int overload of Random.Range, so it lies between -1000 and
            // 999 even though it is stored as a long.
            _offset = Random.Range(-1000, 1000);
            _value = value + _offset;
        }

        public long Value { get { return _value - _offset; } set { _value = value + _offset; } }

        public void Dispose()
        {
            _offset = 0;
            _value = 0;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        #region operator overloading

        public static SLong operator +(SLong f1, SLong f2) { return new SLong(f1.Value + f2.Value); }
        public static SLong operator -(SLong f1, SLong f2) { return new SLong(f1.Value - f2.Value); }
        public static SLong operator *(SLong f1, SLong f2) { return new SLong(f1.Value * f2.Value); }
        public static SLong operator /(SLong f1, SLong f2) { return new SLong(f1.Value / f2.Value); }
        public static SLong operator %(SLong f1, SLong f2) { return new SLong(f1.Value % f2.Value); }

        public static SLong operator +(SLong f1, long f2) { return new SLong(f1.Value + f2); }
        public static SLong operator -(SLong f1, long f2) { return new SLong(f1.Value - f2); }
        public static SLong operator *(SLong f1, long f2) { return new SLong(f1.Value * f2); }
        public static SLong operator /(SLong f1, long f2) { return new SLong(f1.Value / f2); }
        public static SLong operator %(SLong f1, long f2) { return new SLong(f1.Value % f2); }

        public static SLong operator ++(SLong f1) { return new SLong(f1.Value + 1); }
        public static SLong operator --(SLong f1) { return new SLong(f1.Value - 1); }

        // Implicit - widening conversions
        public static implicit operator SLong(long value)
        {
            // Converting from long is implicit, while getting the number back needs an explicit
            // cast to long.
            return new SLong(value);
        }

        // Explicit - narrowing conversions
        public static explicit operator long(SLong x)
        {
            return x.Value;
        }
        #endregion
    }
}
