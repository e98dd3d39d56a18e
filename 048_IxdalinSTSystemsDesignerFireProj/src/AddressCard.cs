namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;

    /// <summary>
    /// The address card information.
    /// </summary>
    internal class AddressCardInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddressCardInfo" /> class.
        /// </summary>
        public AddressCardInfo()
        {
            this.Card = null;
            this.DetectionPoints = 0;
        }

        /// <summary>
        /// Gets or sets the card.
        /// </summary>
        public ProductInfo Card { get; set; }

        /// <summary>
        /// Gets or sets the detection points.
        /// </summary>
        public int DetectionPoints { get; set; }

        /// <summary>
        /// Overridden ToString.
        /// </summary>
        /// <returns>Return all the values as a string.</returns>
        public override string ToString()
        {
            // Only the detection points are shown, so two cards with equal points print the same.
            return $"{this.DetectionPoints}";
        }
    }

    /// <summary>
    /// The address cards entity to be used for internal solution management.
    /// </summary>
    internal class AddressCards
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddressCards" /> entity.
        /// </summary>
        /// <param name="cards">Address cards colleciton.</param>
        public AddressCards(IEnumerable<AddressCardInfo> cards)
        {
            this.Cards = cards;
        }

        /// <summary>
        /// Gets or sets the card.
        /// </summary>
        public IEnumerable<AddressCardInfo> Cards { get; set; }

        /// <summary>
        /// Returns the address card based on the index.
        /// </summary>
        /// <param name="index">The index to get the card.</param>
        /// <returns>The address card object.</returns>
        public AddressCardInfo this[int index] => this.Cards?.ElementAtOrDefault(index);

        /// <summary>
        /// Overridden ToString.
        /// </summary>
        /// <returns>Return all the values as a string.</returns>
        public override string ToString()
        {
            // Always four slots; missing cards print as "0" and cards after the fourth are
            // ignored.
            var address = new[] { "0", "0", "0", "0" };
            // Cards is enumerated here and again below, so a lazy sequence is evaluated twice.
            var addressLength = Math.Min(address.Length, this.Cards.Count());

            var cards = this.Cards.ToArray();
            for (int i = 0; i < addressLength; i++)
            {
                address[i] = cards[i].ToString();
            }

            // Example: cards with 8 and 16 points give "8   16   0   0".
            return $"{address[0]}   {address[1]}   {address[2]}   {address[3]}";
        }

        /// <summary>
        /// Overridden Equals.
        /// </summary>
        /// <param name="obj">The ref object to compare.</param>
        /// <returns>True if ref and current object are equal.</returns>
        public override bool Equals(object obj)
        {
            // Equality compares the printed text. This means [8] equals [8,0] and any cards beyond
            // the fourth do not count.
            if (obj is AddressCards && (this == obj || obj.ToString() == this.ToString()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Overridden HashCode.
        /// </summary>
        /// <returns>HashCode value.</returns>
        public override int GetHashCode()
        {
            // Hashing the same text as Equals keeps equal objects with equal hash codes.
            return this.ToString().GetHashCode();
        }
    }
}
