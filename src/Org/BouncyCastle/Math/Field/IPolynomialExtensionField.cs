/*
 * Extension field whose construction is described by a minimal polynomial.
 */
using System;

namespace Org.BouncyCastle.Math.Field
{
    public interface IPolynomialExtensionField : IExtensionField, IFiniteField
    {
        IPolynomial MinimalPolynomial { get; }
    }
}
