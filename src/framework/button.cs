namespace Crisis_Nuclear_Holocaust {
    class button {
        public float X;
        public int Key;
    }

    enum key {
        A, B, X, Y
    }
}
