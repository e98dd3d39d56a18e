/*
 * Card record contract: CARDNO and the CODEDATA fields are string properties, GetCardId returns
 * the id, and Add, Get by object id and Delete return API_RETURN_CODES_CS codes.
 */
#pragma warning disable 1591

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces {
    
    public interface IACECards {
        
        string GetCardId();
        
        API_RETURN_CODES_CS Add();
        
        API_RETURN_CODES_CS Get(string objectId);
        
        API_RETURN_CODES_CS Delete();
        
        string CODEDATA4 {get; set;}
        
        string CODEDATA3 {get; set;}
        
        string CODEDATA2 {get; set;}
        
        string CODEDATA {get; set;}
        
        string CARDNO {get; set;}
    }
}

#pragma warning restore 1591
