/*
 * Company record contract with string NAME and COMPANYNO; Get by object id, Add and Update return
 * API_RETURN_CODES_CS codes, and GetCompanyId returns the id.
 */
#pragma warning disable 1591

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces {
    
    public interface IACECompanies {
        
        API_RETURN_CODES_CS Get(string objectId);
        
        API_RETURN_CODES_CS Add();
        
        API_RETURN_CODES_CS Update();
        
        string GetCompanyId();
        
        string NAME {get; set;}
        
        string COMPANYNO {get; set;}
    }
}

#pragma warning restore 1591
