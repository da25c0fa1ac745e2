/*
 * Pairs a float X value with one of four face-button keys.
 */
namespace Crisis_Nuclear_Holocaust {
    class button {
        public float X;
        public key Key;
    }

    enum key {
        A, B, X, Y
    }
}
