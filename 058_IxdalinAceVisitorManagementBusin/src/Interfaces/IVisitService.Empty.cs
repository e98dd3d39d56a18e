/*
 * Declares the visit service contract as an extension of the base service contract, adding no
 * members of its own here.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Data.Models;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    public interface IVisitService : IBaseService
    {
    }
}
