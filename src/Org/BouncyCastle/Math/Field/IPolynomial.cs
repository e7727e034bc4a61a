namespace Org.BouncyCastle.Math.Field
{
    /// <summary>
    /// GetExponentsPresent lists the exponents of the nonzero terms; for x^163 + x^7 + x^6 + x^3 +
    /// 1 that is 0, 3, 6, 7, 163.
    /// </summary>
    public interface IPolynomial
    {
        /**
         * @return the <code>Degree</code> of this polynomial, i.e. the Degree of the
         * highest-Degree monomial of this <code>IPolynomial</code>.
         */
        int Degree { get; }

        /**
         * @return an array of <code>BigInteger</code>s, where the
         * <code>i</code>-th element of the returned array corresponds to the power
         * <code>x<sup>i</sup></code> of <code>x</code> in this
         * <code>IPolynomial</code> (from lowest to highest).
         */
        int[] GetExponentsPresent();
    }
}
