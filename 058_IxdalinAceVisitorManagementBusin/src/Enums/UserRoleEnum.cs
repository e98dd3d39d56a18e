/*
 * Combinable role bits from 2 upward: Admin | Host is 10, and no member uses the value 1.
 */
#pragma warning disable 1591

using System;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    [Flags]
    public enum UserRoleEnum
    {
        Admin = 2,

        Receptionist = 4,

        Host = 8,

        Visitor = 16
    };
}

#pragma warning restore 1591
