/*
 * Serializable holder for a card number and four code data strings, the same card fields an invite
 * carries.
 */
using System;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    [Serializable]
    public class AceCard
    {
        public string AceCardNumber { get; set; }

        public string AceCardCodeData { get; set;  }
        
        public string AceCardCodeData2 { get; set;  }

        public string AceCardCodeData3 { get; set;  }

        public string AceCardCodeData4 { get; set;  }
    }
}
