using System;

namespace Para
{
    /// <summary>
    /// A pair of values, ordered by the first value and, on a tie, by the second.
    /// </summary>
    public class Para<T> : IComparable<Para<T>> where T : IComparable<T>
    {
        private T pierwszy;
        private T drugi;

        public Para(T pierwszy, T drugi)
        {
            this.pierwszy = pierwszy;
            this.drugi = drugi;
        }

        public int CompareTo(Para<T> inna)
        {
            int wynik = pierwszy.CompareTo(inna.pierwszy);
            return wynik != 0 ? wynik : drugi.CompareTo(inna.drugi);
        }

        public override string ToString()
        {
            return "(" + pierwszy + ", " + drugi + ")";
        }
    }
}
