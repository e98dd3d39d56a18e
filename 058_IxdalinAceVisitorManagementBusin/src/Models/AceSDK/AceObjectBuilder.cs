/*
 * Wraps the ACE SDK's engine, query, visitor, card, company and person objects behind the
 * library's interfaces. GetAccessEngine comes first: every other factory method takes that engine
 * wrapper, unwraps the raw AccessEngine through its Get() and builds a new SDK object bound to it,
 * so all objects made from one wrapper use the same engine. Each hidden wrapper holds exactly one
 * SDK object in a readonly field and forwards every member to it with no added logic. Return codes
 * and any exceptions from the SDK therefore reach the caller unchanged.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{

    /// <summary>
    /// The builder keeps no state of its own; every call returns a new wrapper around a newly
    /// constructed SDK object.
    /// </summary>
    public class AceObjectBuilder : IACEObjectBuilder
    {
        /// <summary>
        /// Обрабатывает и отправляет запросы к базе данных, выполняет вход и выход, управляет ошибками и узнает, активны ли лицензии
        /// </summary>
        /// <returns></returns>
        public IAccessEngine GetAccessEngine()
        {
            // Each call constructs a separate AccessEngine; callers pass the returned wrapper to
            // the other factory methods to bind their objects to this engine.
            return new AccessEngineHidden();
        }

        /// <summary>
        /// Содержит информацию о картах доступа
        /// </summary>
        /// <returns></returns>
        public IACECards GetACECards(IAccessEngine ae)
        {
            // The cast needs ae.Get() to return an AccessEngine, which holds for wrappers made by
            // GetAccessEngine; any other IAccessEngine whose Get returns another type throws
            // InvalidCastException here, and a null ae throws NullReferenceException.
            return new ACECardsHidden((AccessEngine)ae.Get());
        }

        /// <summary>
        /// Содержит информацию о компаниях (посетители привязаны к компаниям)
        /// </summary>
        /// <returns></returns>
        public IACECompanies GetACECompanies(IAccessEngine ae)
        {
            // Same unwrap-and-cast pattern; each call gives a new company wrapper with its own SDK
            // object, so field values set on one are not seen by another.
            return new ACECompaniesHidden((AccessEngine)ae.Get());
        }

        /// <summary>
        /// Содержит информацию об операторах (приглашают посетителей и имеют доступ к MBS)
        /// </summary>
        /// <returns></returns>
        public IACEPersons GetACEPersons(IAccessEngine ae)
        {
            return new ACEPersonsHidden((AccessEngine)ae.Get());
        }

        /// <summary>
        /// Выполняет запросы к базе данных
        /// </summary>
        /// <returns></returns>
        public IACEQuery GetACEQuery(IAccessEngine ae)
        {
            // ACEQueryHidden also implements IDisposable and disposes the wrapped SDK query, so
            // the returned object should be disposed once its rows are read.
            return new ACEQueryHidden((AccessEngine)ae.Get());
        }

        /// <summary>
        /// Содержит информацию о посетителях (инициированные активные посетители)
        /// </summary>
        /// <returns></returns>
        public IACEVisitors GetACEVisitors(IAccessEngine ae)
        {
            return new ACEVisitorsHidden((AccessEngine)ae.Get());
        }

        #region hidden classes
        /// <summary>
        /// Owns one AccessEngine for its whole life; Get() hands out that raw engine so the builder
        /// can bind other SDK objects to it.
        /// </summary>
        private class AccessEngineHidden : IAccessEngine
        {
            /// <summary>
            /// Set once in the constructor and never replaced, so every Get() returns the same
            /// engine instance.
            /// </summary>
            private readonly AccessEngine obj;

            /// <summary>
            /// Конструктор
            /// </summary>
            public AccessEngineHidden()
            {
                obj = new AccessEngine();
            }

            public bool IsLogged()
            {
                return obj.IsLogged();
            }

            public bool IsLicenseActive(string keyName)
            {
                return obj.IsLicenseActive(keyName);
            }

            public int GetMaxLicenseValue(string keyName)
            {
                return obj.GetMaxLicenseValue(keyName);
            }

            public int GetCurrentLicenseValue(string keyName)
            {
                return obj.GetCurrentLicenseValue(keyName);
            }

            /// <summary>
            /// Nothing is converted here: the SDK's return code comes back as is, and checking it
            /// is left to the caller.
            /// </summary>
            public API_RETURN_CODES_CS Login(string username, string password, string computer)
            {
                return obj.Login(username, password, computer);
            }

            public API_RETURN_CODES_CS Logout()
            {
                return obj.Logout();
            }

            public API_RETURN_CODES_CS TokenLogin(string accessToken, string computer)
            {
                return obj.TokenLogin(accessToken, computer);
            }

            /// <summary>
            /// Returns the engine typed as object; the builder's factory methods cast it back to
            /// AccessEngine.
            /// </summary>
            public object Get()
            {
                return obj;
            }
        }

        /// <summary>
        /// Dispose releases the wrapped SDK query; the wrapper has no other cleanup.
        /// </summary>
        private class ACEQueryHidden : IACEQuery, IDisposable
        {
            private readonly ACEQuery obj;
            public ACEQueryHidden(AccessEngine ae)
            {
                obj = new ACEQuery(ae);
            }
            public void Dispose()
            {
                obj.Dispose();
            }

            public bool FetchNextRow()
            {
                return obj.FetchNextRow();
            }

            public int GetNumColumns()
            {
                return obj.GetNumColumns();
            }

            public API_RETURN_CODES_CS Execute(string query)
            {
                return obj.Execute(query);
            }

            /// <summary>
            /// The two GetRowData overloads pick a cell by column name or by column index; the
            /// result is the SDK return code, and the cell data goes through the passed
            /// ACEColumnValue.
            /// </summary>
            public API_RETURN_CODES_CS GetRowData(string colName, ACEColumnValue value)
            {
                return obj.GetRowData(colName, value);
            }

            public API_RETURN_CODES_CS GetRowData(int iColumn, ACEColumnValue value)
            {
                return obj.GetRowData(iColumn, value);
            }

            public API_RETURN_CODES_CS GetRowDescription(int iColumn, ACEColumnDescription description)
            {
                return obj.GetRowDescription(iColumn, description);
            }

            /// <summary>
            /// The three Select overloads differ only in the optional where and order-by parts and
            /// map one to one onto the SDK overloads.
            /// </summary>
            public API_RETURN_CODES_CS Select(string selectColumns, string selectTables)
            {
                return obj.Select(selectColumns, selectTables);
            }

            public API_RETURN_CODES_CS Select(string selectColumns, string selectTables, string whereClause)
            {
                return obj.Select(selectColumns, selectTables, whereClause);
            }

            public API_RETURN_CODES_CS Select(string selectColumns, string selectTables, string whereClause, string orderBy)
            {
                return obj.Select(selectColumns, selectTables, whereClause, orderBy);
            }
        }

        /// <summary>
        /// Every property getter and setter goes straight to the SDK visitor with no copy kept
        /// here, so a value set on the wrapper is read back from the SDK object itself.
        /// </summary>
        private class ACEVisitorsHidden : IACEVisitors
        {
            private readonly ACEVisitors obj;
            public ACEVisitorsHidden(AccessEngine ae)
            {
                obj = new ACEVisitors(ae);
            }
            public string LASTNAME { get => obj.LASTNAME; set => obj.LASTNAME = value; }
            public string FIRSTNAME { get => obj.FIRSTNAME; set => obj.FIRSTNAME = value; }
            public string ADDITIONALLASTNAME { get => obj.ADDITIONALLASTNAME; set => obj.ADDITIONALLASTNAME = value; }
            public string PHONEPRIVATE { get => obj.PHONEPRIVATE; set => obj.PHONEPRIVATE = value; }
            public string EMAIL { get => obj.EMAIL; set => obj.EMAIL = value; }
            public ACEDateT DATEOFBIRTH { get => obj.DATEOFBIRTH; set => obj.DATEOFBIRTH = value; }
            public ACEBoolT EXTOPENTIME { get => obj.EXTOPENTIME; set => obj.EXTOPENTIME = value; }
            public string NUMBERPLATE { get => obj.NUMBERPLATE; set => obj.NUMBERPLATE = value; }
            public string CITY { get => obj.CITY; set => obj.CITY = value; }
            public string COUNTRY { get => obj.COUNTRY; set => obj.COUNTRY = value; }
            public string LOCATION { get => obj.LOCATION; set => obj.LOCATION = value; }
            public string NATIONALITY { get => obj.NATIONALITY; set => obj.NATIONALITY = value; }
            public string GRADE { get => obj.GRADE; set => obj.GRADE = value; }
            public string ZIPCODE { get => obj.ZIPCODE; set => obj.ZIPCODE = value; }
            public string STREETHOUSENO { get => obj.STREETHOUSENO; set => obj.STREETHOUSENO = value; }
            public string ACTIVITY { get => obj.ACTIVITY; set => obj.ACTIVITY = value; }
            public string PASSPORTNO { get => obj.PASSPORTNO; set => obj.PASSPORTNO = value; }
            public string REASON { get => obj.REASON; set => obj.REASON = value; }
            public ACESexT SEX { get => obj.SEX; set => obj.SEX = value; }
            public string COMPANYID { get => obj.COMPANYID; set => obj.COMPANYID = value; }
            public ACEVisitorIdentifyT IDENTIFIEDBY { get => obj.IDENTIFIEDBY; set => obj.IDENTIFIEDBY = value; }
            public string IDENTPAPER { get => obj.IDENTPAPER; set => obj.IDENTPAPER = value; }
            public ACEDateT IDVALIDUNTIL { get => obj.IDVALIDUNTIL; set => obj.IDVALIDUNTIL = value; }
            public DateTime ARRIVALDATE { get => obj.ARRIVALDATE; set => obj.ARRIVALDATE = value; }
            public DateTime DEPARTDATE { get => obj.DEPARTDATE; set => obj.DEPARTDATE = value; }
            public string ATTENDANTID { get => obj.ATTENDANTID; set => obj.ATTENDANTID = value; }
            public string VISITEDPID { get => obj.VISITEDPID; set => obj.VISITEDPID = value; }
            public DateTime DEPARTEXPECTED { get => obj.DEPARTEXPECTED; set => obj.DEPARTEXPECTED = value; }
            public DateTime ARRIVALEXPECTED { get => obj.ARRIVALEXPECTED; set => obj.ARRIVALEXPECTED = value; }
            public DateTime DATELASTCARD { get => obj.DATELASTCARD; set => obj.DATELASTCARD = value; }
            public DateTime? AUTHFROM { get => obj.AUTHFROM; set => obj.AUTHFROM = value; }
            public DateTime? AUTHUNTIL { get => obj.AUTHUNTIL; set => obj.AUTHUNTIL = value; }

            public API_RETURN_CODES_CS Add()
            {
                // Add, Delete, Get and Update are called through the ACEObject view of the
                // visitor, while the other methods are called on the ACEVisitors type directly.
                return ((ACEObject)obj).Add();
            }

            public API_RETURN_CODES_CS AddCard(string cardId)
            {
                return obj.AddCard(cardId);
            }

            public API_RETURN_CODES_CS AddLockout(ACELockoutInfo lockoutInfo)
            {
                return obj.AddLockout(lockoutInfo);
            }

            public API_RETURN_CODES_CS Delete()
            {
                return ((ACEObject)obj).Delete();
            }

            public API_RETURN_CODES_CS DeleteLockout(string lockoutId)
            {
                return obj.DeleteLockout(lockoutId);
            }

            public API_RETURN_CODES_CS DeletePhoto()
            {
                return obj.DeletePhoto();
            }

            public API_RETURN_CODES_CS Get(string objectId)
            {
                return ((ACEObject)obj).Get(objectId);
            }

            /// <summary>
            /// The caller supplies the array, and size is passed by reference, so the SDK can write
            /// a new value back into the caller's variable.
            /// </summary>
            public API_RETURN_CODES_CS GetAllLockoutIds(string[] lockoutIds, ref int size)
            {
                return obj.GetAllLockoutIds(lockoutIds, ref size);
            }

            public DateTime GetDateCreated()
            {
                return obj.GetDateCreated();
            }

            public DateTime GetDateDeleted()
            {
                return obj.GetDateDeleted();
            }

            public DateTime GetDateUpdated()
            {
                return obj.GetDateUpdated();
            }

            public string GetPersonId()
            {
                return obj.GetPersonId();
            }

            /// <summary>
            /// GetPhotoSize and GetPhoto both pass size by reference; a caller can read the size
            /// first and use it to allocate the buffer handed to GetPhoto.
            /// </summary>
            public API_RETURN_CODES_CS GetPhoto(byte[] picture, ref int size)
            {
                return obj.GetPhoto(picture, ref size);
            }

            public API_RETURN_CODES_CS GetPhotoSize(ref int size)
            {
                return obj.GetPhotoSize(ref size);
            }

            public string GetVisitorId()
            {
                return obj.GetVisitorId();
            }

            public API_RETURN_CODES_CS RemoveAllCards()
            {
                return obj.RemoveAllCards();
            }

            public API_RETURN_CODES_CS RemoveCard(string cardId)
            {
                return obj.RemoveCard(cardId);
            }

            public API_RETURN_CODES_CS SetPersClassId(string strPersClassId)
            {
                return obj.SetPersClassId(strPersClassId);
            }

            public API_RETURN_CODES_CS SetPhoto(byte[] picture, int size, string imageType)
            {
                return obj.SetPhoto(picture, size, imageType);
            }

            public API_RETURN_CODES_CS Update()
            {
                return ((ACEObject)obj).Update();
            }
        }

        /// <summary>
        /// Card wrapper: the four code fields and the card number are forwarded to the SDK card,
        /// and GetCardId returns the SDK's id for it.
        /// </summary>
        private class ACECardsHidden : IACECards
        {
            private readonly ACECards obj;
            public ACECardsHidden(AccessEngine ae)
            {
                obj = new ACECards(ae);
            }
            public string CODEDATA4 { get => obj.CODEDATA4; set => obj.CODEDATA4 = value; }
            public string CODEDATA3 { get => obj.CODEDATA3; set => obj.CODEDATA3 = value; }
            public string CODEDATA2 { get => obj.CODEDATA2; set => obj.CODEDATA2 = value; }
            public string CODEDATA { get => obj.CODEDATA; set => obj.CODEDATA = value; }
            public string CARDNO { get => obj.CARDNO; set => obj.CARDNO = value; }

            public API_RETURN_CODES_CS Add()
            {
                return ((ACEObject)obj).Add();
            }

            public API_RETURN_CODES_CS Delete()
            {
                return ((ACEObject)obj).Delete();
            }

            public API_RETURN_CODES_CS Get(string objectId)
            {
                return ((ACEObject)obj).Get(objectId);
            }

            public string GetCardId()
            {
                return obj.GetCardId();
            }
        }

        /// <summary>
        /// Company wrapper with name and number fields; Add, Get and Update go through ACEObject,
        /// and it exposes no Delete.
        /// </summary>
        private class ACECompaniesHidden : IACECompanies
        {
            private readonly ACECompanies obj;
            public ACECompaniesHidden(AccessEngine ae)
            {
                obj = new ACECompanies(ae);
            }
            public string NAME { get => obj.NAME; set => obj.NAME = value; }
            public string COMPANYNO { get => obj.COMPANYNO; set => obj.COMPANYNO = value; }

            public API_RETURN_CODES_CS Add()
            {
                return ((ACEObject)obj).Add();
            }

            public API_RETURN_CODES_CS Get(string objectId)
            {
                return ((ACEObject)obj).Get(objectId);
            }

            public string GetCompanyId()
            {
                return obj.GetCompanyId();
            }

            public API_RETURN_CODES_CS Update()
            {
                return ((ACEObject)obj).Update();
            }
        }

        /// <summary>
        /// Person wrapper offering only Get and AutoCreateMobileCard, besides the first name, last
        /// name and email fields.
        /// </summary>
        private class ACEPersonsHidden : IACEPersons
        {
            private readonly ACEPersons obj;
            public ACEPersonsHidden(AccessEngine ae)
            {
                obj = new ACEPersons(ae);
            }
            public string FIRSTNAME { get => obj.FIRSTNAME; set => obj.FIRSTNAME = value; }
            public string LASTNAME { get => obj.LASTNAME; set => obj.LASTNAME = value; }
            public string EMAIL { get => obj.EMAIL; set => obj.EMAIL = value; }

            /// <summary>
            /// cardId is passed by reference, so the SDK can write a card id back into the caller's
            /// variable.
            /// </summary>
            public API_RETURN_CODES_CS AutoCreateMobileCard(string persId, ref string cardId)
            {
                return obj.AutoCreateMobileCard(persId, ref cardId);
            }

            public API_RETURN_CODES_CS Get(string objectId)
            {
                return ((ACEObject)obj).Get(objectId);
            }
        }
        #endregion
    }
}
