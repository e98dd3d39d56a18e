/*
 * Factory for the access engine wrappers: GetAccessEngine yields an IAccessEngine, and every other
 * method takes one to build a query, visitor, company, person or card object.
 */
#pragma warning disable 1591

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces {
    
    public interface IACEObjectBuilder {
        
        IAccessEngine GetAccessEngine();
        
        IACEQuery GetACEQuery(IAccessEngine ae);
        
        IACEVisitors GetACEVisitors(IAccessEngine ae);
        
        IACECompanies GetACECompanies(IAccessEngine ae);
        
        IACEPersons GetACEPersons(IAccessEngine ae);
        
        IACECards GetACECards(IAccessEngine ae);
    }
}

#pragma warning restore 1591
