/*
 * Person record contract: Get loads by object id, and AutoCreateMobileCard takes a person id and
 * returns a card id through its ref parameter.
 */
#pragma warning disable 1591

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces {
    
    public interface IACEPersons {
        
        API_RETURN_CODES_CS Get(string objectId);
        
        API_RETURN_CODES_CS AutoCreateMobileCard(string persId, ref string cardId);
        
        string FIRSTNAME {get; set;}
        
        string LASTNAME {get; set;}
        
        string EMAIL {get; set;}
    }
}

#pragma warning restore 1591
