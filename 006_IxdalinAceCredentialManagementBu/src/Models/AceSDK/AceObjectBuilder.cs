/*
 * Creates the SDK access engine and the card, company, person and query objects bound to it, each
 * behind an interface and implemented by a private sealed wrapper. Callers take an engine from
 * GetAccessEngine and pass it to the other getters. Each getter unwraps the raw engine through Get
 * and casts it back to AccessEngine, so the new SDK object is built on that same engine instance.
 * Every wrapper holds one SDK object made in its constructor and forwards calls and properties to
 * it, returning SDK codes unchanged. The exception is the query wrapper's typed row readers, which
 * convert column values.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// The wrappers are private, so only this class can construct them; outside code sees only the
    /// interfaces it returns.
    /// </summary>
    public class AceObjectBuilder : IAceObjectBuilder
    {
        /// <summary>
        /// Each call makes a separate AccessEngine. Objects later built from the returned wrapper
        /// all share that one instance, while a second call yields an unrelated engine.
        /// </summary>
        public IAccessEngine GetAccessEngine()
        {
            return new AccessEngineHidden();
        }

        /// <summary>
        /// The engine must be the one returned by GetAccessEngine. Its Get must return an
        /// AccessEngine, because the explicit cast throws InvalidCastException for any other object
        /// type.
        /// </summary>
        public IAceCards GetACECards(IAccessEngine ae)
        {
            return new AceCardsHidden((AccessEngine)ae.Get());
        }

        /// <summary>
        /// Uses the same unwrapping as for cards; the company object is bound to the engine passed
        /// in, not to a new one.
        /// </summary>
        public IAceCompanies GetACECompanies(IAccessEngine ae)
        {
            return new AceCompaniesHidden((AccessEngine)ae.Get());
        }

        /// <summary>
        /// Persons are bound to the given engine in the same way.
        /// </summary>
        public IAcePersons GetACEPersons(IAccessEngine ae)
        {
            return new AcePersonsHidden((AccessEngine)ae.Get());
        }

        /// <summary>
        /// Each call creates a fresh query on the engine; the returned wrapper exposes Dispose,
        /// which forwards to that SDK query.
        /// </summary>
        public IAceQuery GetACEQuery(IAccessEngine ae)
        {
            return new AceQueryHidden((AccessEngine)ae.Get());
        }

        /// <summary>
        /// Owns one engine for the wrapper's lifetime; every member forwards to it and returns its
        /// result as it is.
        /// </summary>
        private sealed class AccessEngineHidden : IAccessEngine
        {
            /// <summary>
            /// Set once in the constructor and never replaced, so every call on this wrapper
            /// reaches the same engine.
            /// </summary>
            private readonly AccessEngine obj;

            public AccessEngineHidden()
            {
                obj = new AccessEngine();
            }

            public bool IsLogged()
            {
                return obj.IsLogged();
            }

            /// <summary>
            /// The key name is passed to the SDK verbatim; no trimming or case change happens here.
            /// </summary>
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
            /// A failed login shows up only in the returned code; nothing here throws or records
            /// the outcome.
            /// </summary>
            public API_RETURN_CODES_CS Login(string username, string password, string computer)
            {
                return obj.Login(username, password, computer);
            }

            public API_RETURN_CODES_CS Logout()
            {
                return obj.Logout();
            }

            /// <summary>
            /// Takes an access token in place of a user name and password, with the same computer
            /// argument and return-code reporting.
            /// </summary>
            public API_RETURN_CODES_CS TokenLogin(string accessToken, string computer)
            {
                return obj.TokenLogin(accessToken, computer);
            }

            /// <summary>
            /// Returns the engine typed as object so the interface need not expose the SDK type;
            /// the builder's getters cast it back.
            /// </summary>
            public object Get()
            {
                return obj;
            }
        }

        /// <summary>
        /// Wraps one SDK query. Besides plain forwarding, it adds typed readers that fetch a column
        /// by index and convert its value.
        /// </summary>
        private sealed class AceQueryHidden : IAceQuery
        {
            private readonly ACEQuery obj;

            public AceQueryHidden(AccessEngine ae)
            {
                obj = new ACEQuery(ae);
            }

            /// <summary>
            /// Of the wrappers here, only this one exposes Dispose; it forwards to the SDK query.
            /// </summary>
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

            /// <summary>
            /// The two overloads fill a value object supplied by the caller, one by column name and
            /// one by column index; the caller reads the result from that object.
            /// </summary>
            public API_RETURN_CODES_CS GetRowData(string colName, ACEColumnValue value)
            {
                return obj.GetRowData(colName, value);
            }

            public API_RETURN_CODES_CS GetRowData(int iColumn, ACEColumnValue value)
            {
                return obj.GetRowData(iColumn, value);
            }

            /// <summary>
            /// Reads a column as text: a column flagged isNull gives null, otherwise its string
            /// value. The outcome depends only on that flag, since the return code of GetRowData is
            /// discarded.
            /// </summary>
            public string GetRowStringData(int iColumn)
            {
                // A new value object per call means no earlier read's value or flag carries into
                // this one.
                ACEColumnValue sdkValue = new ACEColumnValue();
                obj.GetRowData(iColumn, sdkValue);

                if (!sdkValue.isNull)
                    return sdkValue.value;

                return null;
            }

            /// <summary>
            /// Reads a column holding hexadecimal text and decodes it into bytes, two characters
            /// per byte. A null flag or null text gives null.
            /// </summary>
            public byte[] GetRowByteArrayData(int iColumn)
            {
                ACEColumnValue sdkValue = new ACEColumnValue();
                obj.GetRowData(iColumn, sdkValue);

                if (sdkValue.isNull || sdkValue.value == null)
                    return null;

                // Integer division sets the size: text of length 5 gives 2 bytes and its last
                // character is dropped, and empty text gives an empty array.
                byte[] bytes = new byte[sdkValue.value.Length / 2];

                for (int j = 0; j < sdkValue.value.Length / 2; j++)
                {
                    // For "0AFF", j = 0 takes "0A" and j = 1 takes "FF".
                    string Part = sdkValue.value.Substring(j * 2, 2);
                    // The pair is parsed as base 16, so "0A" becomes 10 and "FF" becomes 255; a
                    // pair that is not hex makes Convert.ToInt32 throw FormatException.
                    bytes[j] = (byte)System.Convert.ToInt32(Part, 16);
                }

                return bytes;
            }

            /// <summary>
            /// Reads a column as an int. A null column gives 0, which cannot be told apart from a
            /// stored 0.
            /// </summary>
            public int GetRowIntData(int iColumn)
            {
                ACEColumnValue sdkValue = new ACEColumnValue();
                obj.GetRowData(iColumn, sdkValue);

                // Convert.ToInt32 throws FormatException for non-numeric text and
                // OverflowException for values outside the int range.
                if (!sdkValue.isNull)
                    return System.Convert.ToInt32(sdkValue.value);

                return 0;
            }

            public API_RETURN_CODES_CS GetRowDescription(int iColumn, ACEColumnDescription description)
            {
                return obj.GetRowDescription(iColumn, description);
            }

            /// <summary>
            /// The three Select overloads pass the column list, table list, where clause and
            /// ordering to the SDK as given; nothing is quoted or checked here.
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
        /// Wraps one SDK card object. Its properties read and write the SDK object directly, and
        /// its methods forward with the SDK's return code.
        /// </summary>
        private sealed class AceCardsHidden : IAceCards
        {
            private readonly ACECards obj;

            public AceCardsHidden(AccessEngine ae)
            {
                obj = new ACECards(ae);
            }

            /// <summary>
            /// As with every property in these wrappers, nothing is stored here, so a read always
            /// shows the SDK object's current value.
            /// </summary>
            public string CODEDATA4
            {
                get
                {
                    return obj.CODEDATA4;
                }
                set
                {
                    obj.CODEDATA4 = value;
                }
            }

            public string CODEDATA3
            {
                get
                {
                    return obj.CODEDATA3;
                }
                set
                {
                    obj.CODEDATA3 = value;
                }
            }

            public string CODEDATA2
            {
                get
                {
                    return obj.CODEDATA2;
                }
                set
                {
                    obj.CODEDATA2 = value;
                }
            }

            public string CODEDATA
            {
                get
                {
                    return obj.CODEDATA;
                }
                set
                {
                    obj.CODEDATA = value;
                }
            }

            public string CARDNO
            {
                get
                {
                    return obj.CARDNO;
                }
                set
                {
                    obj.CARDNO = value;
                }
            }

            /// <summary>
            /// The code length is a short, the same type the SDK property uses.
            /// </summary>
            public short CODELEN
            {
                get
                {
                    return obj.CODELEN;
                }
                set
                {
                    obj.CODELEN = value;
                }
            }

            /// <summary>
            /// Technology and variation use the SDK enums directly, so assignment needs no mapping.
            /// </summary>
            public ACECardTypeT CODETYPE
            {
                get
                {
                    return obj.CODETYPE;
                }
                set
                {
                    obj.CODETYPE = value;
                }
            }

            public ACECardVariationT CODEVAR
            {
                get
                {
                    return obj.CODEVAR;
                }
                set
                {
                    obj.CODEVAR = value;
                }
            }

            /// <summary>
            /// Add, Delete and Get report failures only through the returned SDK code.
            /// </summary>
            public API_RETURN_CODES_CS Add()
            {
                return obj.Add();
            }

            public API_RETURN_CODES_CS Delete()
            {
                return obj.Delete();
            }

            /// <summary>
            /// The object id goes to the SDK unchanged.
            /// </summary>
            public API_RETURN_CODES_CS Get(string objectId)
            {
                return obj.Get(objectId);
            }

            /// <summary>
            /// Returns the card id string given by the SDK.
            /// </summary>
            public string GetCardId()
            {
                return obj.GetCardId();
            }
        }

        /// <summary>
        /// Company wrapper: name and number are pass-through properties, and Add, Get, Update and
        /// the id lookup are forwarded to the SDK.
        /// </summary>
        private sealed class AceCompaniesHidden : IAceCompanies
        {
            private readonly ACECompanies obj;

            public AceCompaniesHidden(AccessEngine ae)
            {
                obj = new ACECompanies(ae);
            }

            public string NAME
            {
                get
                {
                    return obj.NAME;
                }
                set
                {
                    obj.NAME = value;
                }
            }

            public string COMPANYNO
            {
                get
                {
                    return obj.COMPANYNO;
                }
                set
                {
                    obj.COMPANYNO = value;
                }
            }

            public API_RETURN_CODES_CS Add()
            {
                return obj.Add();
            }

            public API_RETURN_CODES_CS Get(string objectId)
            {
                return obj.Get(objectId);
            }

            public string GetCompanyId()
            {
                return obj.GetCompanyId();
            }

            /// <summary>
            /// Update is forwarded as it is; this wrapper offers no Delete.
            /// </summary>
            public API_RETURN_CODES_CS Update()
            {
                return obj.Update();
            }
        }

        /// <summary>
        /// The largest wrapper. Person fields are pass-through properties, and the card,
        /// authorization, lockout and photo operations each return the SDK code unchanged.
        /// </summary>
        private sealed class AcePersonsHidden : IAcePersons
        {
            private readonly ACEPersons obj;

            public AcePersonsHidden(AccessEngine ae)
            {
                obj = new ACEPersons(ae);
            }

            public string FIRSTNAME
            {
                get
                {
                    return obj.FIRSTNAME;
                }
                set
                {
                    obj.FIRSTNAME = value;
                }
            }

            public string LASTNAME
            {
                get
                {
                    return obj.LASTNAME;
                }
                set
                {
                    obj.LASTNAME = value;
                }
            }

            public string EMAIL
            {
                get
                {
                    return obj.EMAIL;
                }
                set
                {
                    obj.EMAIL = value;
                }
            }

            public string ADDITIONALLASTNAME
            {
                get
                {
                    return obj.ADDITIONALLASTNAME;
                }
                set
                {
                    obj.ADDITIONALLASTNAME = value;
                }
            }

            /// <summary>
            /// The birth date uses the SDK date type, while DATELASTCARD, AUTHFROM and AUTHUNTIL
            /// below use System.DateTime.
            /// </summary>
            public ACEDateT DATEOFBIRTH
            {
                get
                {
                    return obj.DATEOFBIRTH;
                }
                set
                {
                    obj.DATEOFBIRTH = value;
                }
            }

            public string NUMBERPLATE
            {
                get
                {
                    return obj.NUMBERPLATE;
                }
                set
                {
                    obj.NUMBERPLATE = value;
                }
            }

            public string CITY
            {
                get
                {
                    return obj.CITY;
                }
                set
                {
                    obj.CITY = value;
                }
            }

            public string COUNTRY
            {
                get
                {
                    return obj.COUNTRY;
                }
                set
                {
                    obj.COUNTRY = value;
                }
            }

            public string PERSCLASSID
            {
                get
                {
                    return obj.PERSCLASSID;
                }
                set
                {
                    obj.PERSCLASSID = value;
                }
            }

            public string COMPANYID
            {
                get
                {
                    return obj.COMPANYID;
                }
                set
                {
                    obj.COMPANYID = value;
                }
            }

            public string PHONEMOBILE
            {
                get
                {
                    return obj.PHONEMOBILE;
                }
                set
                {
                    obj.PHONEMOBILE = value;
                }
            }

            public string GRADE
            {
                get
                {
                    return obj.GRADE;
                }
                set
                {
                    obj.GRADE = value;
                }
            }

            public string ZIPCODE
            {
                get
                {
                    return obj.ZIPCODE;
                }
                set
                {
                    obj.ZIPCODE = value;
                }
            }

            public string STREETHOUSENO
            {
                get
                {
                    return obj.STREETHOUSENO;
                }
                set
                {
                    obj.STREETHOUSENO = value;
                }
            }

            public string REMARK
            {
                get
                {
                    return obj.REMARK;
                }
                set
                {
                    obj.REMARK = value;
                }
            }

            public string DEPARTMENT
            {
                get
                {
                    return obj.DEPARTMENT;
                }
                set
                {
                    obj.DEPARTMENT = value;
                }
            }

            public string JOB
            {
                get
                {
                    return obj.JOB;
                }
                set
                {
                    obj.JOB = value;
                }
            }

            public string PERSNO
            {
                get
                {
                    return obj.PERSNO;
                }
                set
                {
                    obj.PERSNO = value;
                }
            }

            /// <summary>
            /// Sex uses the SDK enum, and this wrapper does no conversion to or from numeric ids.
            /// </summary>
            public ACESexT SEX
            {
                get
                {
                    return obj.SEX;
                }
                set
                {
                    obj.SEX = value;
                }
            }

            public System.DateTime DATELASTCARD
            {
                get
                {
                    return obj.DATELASTCARD;
                }
                set
                {
                    obj.DATELASTCARD = value;
                }
            }

            public System.DateTime AUTHFROM
            {
                get
                {
                    return obj.AUTHFROM;
                }
                set
                {
                    obj.AUTHFROM = value;
                }
            }

            public System.DateTime AUTHUNTIL
            {
                get
                {
                    return obj.AUTHUNTIL;
                }
                set
                {
                    obj.AUTHUNTIL = value;
                }
            }

            public API_RETURN_CODES_CS Add()
            {
                return obj.Add();
            }

            /// <summary>
            /// Authorizations and cards are linked and unlinked by id strings passed straight to
            /// the SDK.
            /// </summary>
            public API_RETURN_CODES_CS AddAuthorization(string authId)
            {
                return obj.AddAuthorization(authId);
            }

            public API_RETURN_CODES_CS AddCard(string cardId)
            {
                return obj.AddCard(cardId);
            }

            public API_RETURN_CODES_CS AddLockout(ACELockoutInfo lockoutInfo)
            {
                return obj.AddLockout(lockoutInfo);
            }

            /// <summary>
            /// cardId is passed by ref, so any value the SDK assigns reaches the caller's variable.
            /// </summary>
            public API_RETURN_CODES_CS AutoCreateMobileCard(string persId, ref string cardId)
            {
                return obj.AutoCreateMobileCard(persId, ref cardId);
            }

            public API_RETURN_CODES_CS Delete()
            {
                return obj.Delete();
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
                return obj.Get(objectId);
            }

            /// <summary>
            /// The array and size go to the SDK as given; because size is passed by ref, any value
            /// the SDK writes back is visible to the caller.
            /// </summary>
            public API_RETURN_CODES_CS GetAllLockoutIds(string[] lockoutIds, ref int size)
            {
                return obj.GetAllLockoutIds(lockoutIds, ref size);
            }

            public System.DateTime GetDateCreated()
            {
                return obj.GetDateCreated();
            }

            public System.DateTime GetDateDeleted()
            {
                return obj.GetDateDeleted();
            }

            public System.DateTime GetDateUpdated()
            {
                return obj.GetDateUpdated();
            }

            public string GetPersonId()
            {
                return obj.GetPersonId();
            }

            /// <summary>
            /// Follows the same pattern as the lockout ids: the caller's buffer and a by-ref size
            /// go straight to the SDK. GetPhotoSize below forwards only the by-ref size.
            /// </summary>
            public API_RETURN_CODES_CS GetPhoto(byte[] picture, ref int size)
            {
                return obj.GetPhoto(picture, ref size);
            }

            public API_RETURN_CODES_CS GetPhotoSize(ref int size)
            {
                return obj.GetPhotoSize(ref size);
            }

            public API_RETURN_CODES_CS RemoveAllCards()
            {
                return obj.RemoveAllCards();
            }

            public API_RETURN_CODES_CS RemoveAuthorization(string authId)
            {
                return obj.RemoveAuthorization(authId);
            }

            public API_RETURN_CODES_CS RemoveCard(string cardId)
            {
                return obj.RemoveCard(cardId);
            }

            /// <summary>
            /// The size is passed separately from the array, so the SDK receives the caller's
            /// value, not picture.Length.
            /// </summary>
            public API_RETURN_CODES_CS SetPhoto(byte[] picture, int size, string imageType)
            {
                return obj.SetPhoto(picture, size, imageType);
            }

            public API_RETURN_CODES_CS Update()
            {
                return obj.Update();
            }
        }
    }
}
