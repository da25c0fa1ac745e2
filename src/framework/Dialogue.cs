/*
 * Holds one dialogue step: spoken text, two option labels and two integer responses.
 */
namespace Crisis_Nuclear_Holocaust {
    class Dialogue {
        public int Response_A, Response_B;
        public string Option_A, Option_B;
        public string Talk;
    }
}
