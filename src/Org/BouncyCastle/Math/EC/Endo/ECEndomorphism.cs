/*
 * Exposes an endomorphism's point map and whether applying it is cheap.
 */
using System;

namespace Org.BouncyCastle.Math.EC.Endo
{
    public interface ECEndomorphism
    {
        ECPointMap PointMap { get; }

        bool HasEfficientPointMap { get; }
    }
}
