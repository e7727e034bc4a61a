namespace VELDANIA {
    public static class MathUtility {
        /// <summary>
        /// The rank as a fraction of the count (rank 10 of 100 gives 0.1).
        /// </summary>
        public static double GetRanking( long rank, long count ) {
            return (double)rank / count;
        }
    }
}
