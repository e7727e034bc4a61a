namespace Org.BouncyCastle.Utilities
{
    /// <summary>
    /// Basic interface for objects that can be memoized.
    /// </summary>
    public interface IMemoable
    {
        /// <summary>
        /// Produce a copy of this object with its configuration and in its current state.
        /// <p>
        /// The returned object may be used simply to store the state, or may be used as a similar object
        /// starting from the copied state.
        /// </p>
        /// </summary>
        IMemoable Copy();

        /// <summary>
        /// Restore a copied object state into this object.
        /// <p>
        /// Implementations of this method <em>should</em> try to avoid or minimise memory allocation to perform the reset.
        /// </p>
        /// </summary>
        /// <param name="other">an object originally {@link #copy() copied} from an object of the same type as this instance.
        /// </param>
        /// <exception cref="ArgumentException">if the instance passed in is not of the same type as this object or
        ///  was linked to a different parameters at initialisation.</exception>
        void Reset(IMemoable other);
    }
}
