using Caliburn.Micro;

namespace MediaOwl.Cryptos.Model
{
    /// <summary>
    /// One editable cell of a key or vector; the view's box binds to Value both ways.
    /// </summary>
    public class CryptValue<T> : PropertyChangedBase
    {
        private T value;

        public T Value
        {
            get
            {
                return value;
            }

            set
            {
                this.value = value;
                NotifyOfPropertyChange(() => Value);
            }
        }
    }
}
