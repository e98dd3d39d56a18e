/*
 * Serializable holder for a card number and two code values.
 */
using System;

namespace Ixdalin.Ace.VisitorManagement.Card.Model
{
    [Serializable]
    public class Card
    {
        private string _codeData;

        public Card()
        { }

        public Card(string cardNumber, string codeData, string codeData2)
        {
            CardNumber = cardNumber;
            CodeData = codeData;
            CodeData2 = codeData2;
        }

        public string CardNumber { get; set; }

        public string CodeData
        {
            // An unset or empty stored value yields CodeData2 instead, so cards filled only with
            // CodeData2 still expose a code here.
            get => !string.IsNullOrEmpty(_codeData) ? _codeData : CodeData2;
            set => _codeData = value; 
        }

        public string CodeData2 { get; set; }
    }
}
