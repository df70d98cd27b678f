/*
 * Moves person records into the application's database from two kinds of source: an Access
 * database opened through Class_ConnectOldDB, and Excel sheets that are first copied into a Main2
 * table, or read as XML spreadsheets when that copy fails. Each source row becomes a
 * Class_Main.MainFeilds record: codes are put into fixed form by the small mapping methods,
 * numbers go through Class_Control, and RadifBimehShodeh numbers are built from national codes.
 * The record is then handed to Class_Main's Insert or InsertChild. A dependent's RadifBimehShodeh
 * is built from its main member's number plus a two-digit running count, so main members must be
 * handled before their dependents. Rows that cannot be mapped or inserted are counted and copied
 * to an error table, which is saved as an .xls file on the desktop after a warning box.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.IO;
namespace Bime
{
    /// <summary>
    /// One instance carries the source connection string and the Class_Main and Class_Control
    /// helpers that every import method on it uses.
    /// </summary>
    class Class_Import
    {
        /// <summary>
        /// Connection string for the Access source read by GetAll, GetFilePolicy and get_fatherNam.
        /// GetAll and GetFilePolicy may append a Jet password clause to this field, so later calls
        /// on the same instance open with that clause directly instead of failing first.
        /// </summary>
        public string myCNstring = "";
        /// <summary>
        /// Shared by all import methods for GetLastNCode, GetKindCod, Insert, InsertChild,
        /// GetParent and GetAll_SubMain; both Access imports call its CloseConnectionToDB when they
        /// finish.
        /// </summary>
        Class_Main mainClass = new Class_Main();
        /// <summary>
        /// Shared Class_Control helper used for number clean-up (ReplaceByNum, Is_Valid_Num),
        /// national-code checks and the first-row checks of the Excel imports.
        /// </summary>
        Class_Control controlclass = new Class_Control();
        /// <summary>
        /// Needed before GetAll, GetFilePolicy or either Access import is called, because those
        /// methods build their connections from myCNstring.
        /// </summary>
        public Class_Import(string CnString)
        {
            myCNstring = CnString;
        }
        /// <summary>
        /// Leaves myCNstring empty; the Excel imports do not read it, so this form is enough for
        /// them.
        /// </summary>
        public Class_Import()
        { }
        /// <summary>
        /// Reads every row of the source Main table into a DataTable, opening and closing its own
        /// connection. The Access imports rely on the ordering here: rows come sorted by
        /// CodeNesbat, so rows whose code is "01" (main members) come before the dependent codes
        /// "02" upward. The main members' numbers are then already in the lookup dictionaries when
        /// dependents are processed.
        /// </summary>
        public DataTable GetAll()
        {
            Class_ConnectOldDB Myclass = new Class_ConnectOldDB(myCNstring);
            DataTable MyDT = new DataTable();
            string strSQLMain = "select * from Main order by CodeNesbat,RadifBimehShodeh ";
            // The first Open uses myCNstring as it stands; only a refusal carrying exactly the
            // message tested below leads to a second attempt.
            try
            {
                Myclass.Open();
            }
            catch (System.Data.OleDb.OleDbException x)
            {
                // Only this exact message starts the retry. Any other OleDbException is caught and
                // dropped here, and the method still goes on to Select with the same
                // Class_ConnectOldDB object.
                if (x.Message == "Not a valid password.")
                {
                    // The clause is appended to the field itself, so it stays for every later call
                    // on this instance; a second refusal would append it again.
                    myCNstring += ";Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER";
                    // A fresh Class_ConnectOldDB is needed because the earlier one was built with
                    // the connection string as it was before the clause was added.
                    Myclass = new Class_ConnectOldDB(myCNstring);
                    // An exception from this second Open is not caught and leaves GetAll.
                    Myclass.Open();                
                }
            }
            MyDT = Myclass.Select(strSQLMain);
            Myclass.Close();
            return MyDT;
        }
        /// <summary>
        /// Reads a single PolicyHolder row from the source and converts it with
        /// Class_PolicyHolder.GetPolicyFromDT. It uses the same password retry as GetAll, and the
        /// change it makes to myCNstring persists.
        /// </summary>
        public Class_PolicyHolder.PolicyFeilds GetFilePolicy()
        {
            Class_ConnectOldDB Myclass = new Class_ConnectOldDB(myCNstring);
            DataTable MyDT = new DataTable();
            // TOP 1 with no ORDER BY, so which row is returned when the table holds several is
            // left to the database engine.
            string strSQLMain = "SELECT  top 1 * FROM PolicyHolder";
            try
            {
                Myclass.Open();
            }
            catch (System.Data.OleDb.OleDbException x)
            {
                if (x.Message == "Not a valid password.")
                {
                    myCNstring += ";Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER";
                    Myclass = new Class_ConnectOldDB(myCNstring);
                    Myclass.Open();
                }
            }
            MyDT = Myclass.Select(strSQLMain);           
            Myclass.Close();
            Class_PolicyHolder pc1 = new Class_PolicyHolder();
            // The table is converted only after the connection is closed; what GetPolicyFromDT
            // does with an empty table is up to that method.
            return pc1.GetPolicyFromDT(MyDT);
                   
        }

        /// <summary>
        /// Maps a relation code from the Access source to the code stored in CodeNesbat_FK. The
        /// mapping sometimes depends on the gender code p_jensiat. Examples: "07" gives "02", "11"
        /// gives "07", and Nesbat("10", "2") gives "06". A code that matches no case, including an
        /// empty one, gives "07".
        /// </summary>
        private string Nesbat(string P_nesbat, string p_jensiat)
        {
            string r = "";
            switch (P_nesbat)
            {
                case "01": r = "01"; break;
                case "02": r = "02"; break;
                case "03": r = "03"; break;
                case "04": r = "04"; break;
                // "05" and "10" both resolve by gender: "1" gives "05" and "2" gives "06". Any
                // other gender value leaves r empty, and the caller then treats the row as a
                // dependent, because only "01" is handled as a main member.
                case "05":
                    if (p_jensiat == "1") r = "05";
                    else if (p_jensiat == "2") r = "06";
                    break;
                case "06": r = "06"; break;
                case "07": r = "02"; break;

                case "08": r = "08"; break;
                case "09": r = "09"; break;
                case "10":
                    if (p_jensiat == "1") r = "05";
                    else if (p_jensiat == "2") r = "06";
                    break;
                case "11": r = "07"; break;
                // Unknown codes fall into the same result as "11".
                default: r = "07"; break;
            }
            return r;
        }
        /// <summary>
        /// Looks up a Main row by its RadifBimehShodeh and returns its Name only when that row's
        /// CodeJensiat is "1". It returns an empty string when no row matches or the gender
        /// differs.
        /// </summary>
        private string get_fatherNam(string P_Shomareradifbime_Fk)
        {
            string r = "";
            Class_ConnectOldDB Myclass = new Class_ConnectOldDB(myCNstring);
            DataTable dt = new DataTable();
            // Single quotes are doubled so a value such as O'Neil stays one SQL string literal,
            // and a null argument becomes an empty literal.
            string qc = "select Name,CodeJensiat  from Main where  RadifBimehShodeh='" + (P_Shomareradifbime_Fk ?? "").Replace("'", "''") + "'";
            // No password retry here, so this Open succeeds on a protected source only if GetAll
            // or GetFilePolicy has already added the clause to myCNstring.
            Myclass.Open();
            dt = Myclass.Select(qc);
            Myclass.Close();
            // With several matching rows only the first one returned is used.
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["CodeJensiat"].ToString() == "1")
                {
                    r = dt.Rows[0]["Name"].ToString();
                }
            }
            return r;
        }
        /// <summary>
        /// Turns a relation given in the Excel family sheet into a two-digit code. Labels longer
        /// than two characters go through the text switch, and unknown labels give "0". A single
        /// digit is zero-padded, so "3" becomes "03", while "0" stays "0". Two-character and empty
        /// values come back unchanged. A null argument would throw on Length; the caller always
        /// passes a ToString result.
        /// </summary>
        private string getCodeNesabt(string nesabt)
        {
            if (nesabt.Length > 2)
            {
                switch (nesabt)
                {
                    // Each text label maps to a fixed code; labels not listed here give "0", the
                    // same as the first case.
                    case "نامشخص": return "0";
                   
                    case "اصلی": return "01";
                    case "همسر": return "02";
                    case "پسر": return "03";
                    case "دختر": return "04";
                    case "پدر": return "05";
                    case "مادر": return "06";
                    case "سایر": return "07";
                    case "برادر": return "08";
                    case "خواهر": return "09";
                    default: return "0";
                }
            }
            else if (nesabt.Length == 1)
                if (nesabt == "0") return nesabt;
                else
                {
                    // Example: "4" becomes "04", matching the two-digit codes that the text labels
                    // produce.
                    nesabt = nesabt.Insert(0, "0");
                    return nesabt;
                }
            else
            
                return nesabt;
        }
        /// <summary>
        /// Works out a gender code from a relation, given as text or as a numeric code, and from
        /// the main member's gender ParentSex. The result is "1", "2", or "0" when no rule applies.
        /// </summary>
        private string getGenderCode(string Nesbat, int ParentSex)
        {
            if (Nesbat.Length > 2)
            {
                // Text labels of three characters or more are matched exactly; any label not in
                // the list, including one with extra spaces, gives "0".
                switch (Nesbat)
                {
                    case "نامشخص": return "0";
                    case "مرد": return "1";
                    case "پسر": return "1";
                    case "پدر": return "1";
                    case "برادر": return "1";
                    case "دختر": return "2";
                    case "زن": return "2";
                    case "مادر": return "2";
                    case "خواهر": return "2";
                    // A spouse takes the opposite gender: ParentSex 1 gives "2", and any other
                    // value, such as 2 or 0, gives "1".
                    case "همسر":
                        if (ParentSex == 1) return "2";
                        else
                            return "1";
                    default: return "0";
                }

            }

               else
            {
            
                // Numeric relation codes, accepted with or without the leading zero: "2"/"02"
                // follows the spouse rule, 3, 5 and 8 give "1", 4, 6 and 9 give "2". Example:
                // getGenderCode("5", 2) returns "1".
                if (Nesbat == "02" || Nesbat == "2")
                {
                    if (ParentSex == 1) return "2";
                    else
                        return "1";
                }
                else if (Nesbat == "03" || Nesbat == "05" || Nesbat == "08" || Nesbat == "3" || Nesbat == "5" || Nesbat == "8")
                    return "1";
                else if (Nesbat == "04" || Nesbat == "06" || Nesbat == "09" || Nesbat == "4" || Nesbat == "6" || Nesbat == "9")
                    return "2";
            }
            // Reached by any short code not listed above, for example "01", "07" or an empty
            // string.
            return "0";
        }

        /// <summary>
        /// Turns a marital status from the Excel family sheet into a numeric code. Text longer than
        /// two characters is matched against fixed labels, with unknown text giving "0". Shorter
        /// values, such as "2", are returned as they are, so the caller's int.Parse throws on an
        /// empty or non-numeric cell and the row goes to the error table.
        /// </summary>
        private string getMaritalCode(string Marital) 
        {
            if (Marital.Length > 2)
                switch (Marital)
                {
                    case "نامشخص": return "0";
                    case "مجرد": return "1";
                    case "متاهل": return "2";
                    case "مطلقه": return "3";
                    case "معيل": return "4";
                    default: return "0";
                }
            else
                return Marital;
        }

        /// <summary>
        /// Turns a subordinate status into "0", "1" or "2". The cut-off here is one character, not
        /// two, so the two-digit codes "00", "01" and "02" are matched too. Any other two-character
        /// value, such as "03", gives "0". A single character such as "1" or an empty value is
        /// returned unchanged.
        /// </summary>
        private string getSubordinateCode(string Subordinate) 
        {
            if (Subordinate.Length > 1)
                switch (Subordinate)
                {
                    case "نامشخص": return "0";
                    case "تحت تکفل": return "1";
                    case "غیر تحت تکفل": return "2";
                    case "01": return "1";
                    case "02": return "2";
                    case "00": return "0";
                    default: return "0";
                }
            else
                return Subordinate;
        }
        /// <summary>
        /// Turns the first-insurance text of the family sheet into a numeric code. Text longer than
        /// two characters is matched against fixed labels, and unknown text gives "0". Short values
        /// pass through unchanged, and the caller parses them as an int.
        /// </summary>
        private string getInsCode(string Insurance) 
        {
            if (Insurance.Length > 2)
                switch (Insurance)
                {
                    case "نامشخص": return "0";
                    case "تامین اجتماعی": return "1";
                    case "بیمه ایران": return "2";
                    case "خدمات درمانی": return "3";
                    case "شرکت ملی نفتکش": return "4";
                    case "نیروهای مسلح": return "5";
                    case "سایر": return "6";
                    default: return "0";
                }
            else
                return Insurance;
        }
        /// <summary>
        /// Copies every row of the Access source's Main table into the application's database. Main
        /// members (relation "01") get RadifBimehShodeh equal to their national code plus "00".
        /// Dependents are attached to a main member found through the lookup dictionaries and
        /// numbered with a running count. List_Type (0 to 4) decides how KindCode_FK is set and
        /// whether national codes are generated. Rows that fail are counted, and the error table is
        /// exported to the desktop.
        /// </summary>
        public void Import_AccessFile(int List_Type)
        {
            Class_PolicyHolder classpc = new Class_PolicyHolder();
            Class_PolicyHolder.PolicyFeilds p = new Class_PolicyHolder.PolicyFeilds();
            // Dependents counted so far for each main member's number; the count becomes the last
            // two digits of the next dependent's RadifBimehShodeh.
            Dictionary<string, int> ListCountForMeli = new Dictionary<string, int>();
            // Source RadifBimehShodeh of each main member, mapped to that member's new number
            // (national code plus "00"), so dependents can find their main member by the number
            // the source gives.
            Dictionary<string, string> ListInsAsliNumForMeli = new Dictionary<string, string>();
            // Personnel code of each main member, mapped to the same new number, used as the last
            // lookup when no number matches.
            Dictionary<string, string> ListInsAsliNumForPersonel = new Dictionary<string, string>();
            
            DataTable DtableExist = this.GetAll();
           
            string codeN = "";
            int errCount = 0;
            // The error table keeps the source's columns so any failing row can be copied into it
            // as its ItemArray.
            DataTable ErrorDt = DtableExist.Clone();
            Helper helper = new Helper();
            helper.initAllCaption(DtableExist);
            classpc.GetOnce(p);
            // Read once per import; each generated national code moves this local counter forward
            // by 10.
            long lngLastMelicod = mainClass.GetLastNCode();

            // This clone is taken after initAllCaption has run, so it carries whatever captions
            // that call left on DtableExist's columns.
            ErrorDt = DtableExist.Clone();
            // Every error column is made a string column named after its caption, so exported
            // headers show the captions. A failure on one column, for example a caption that
            // repeats an earlier column name (DuplicateNameException), leaves that column
            // unchanged and the loop continues.
            for (int i = 0; i < ErrorDt.Columns.Count; i++)
            {
                try
                {
                    ErrorDt.Columns[i].DataType = typeof(string);
                    ErrorDt.Columns[i].ColumnName = ErrorDt.Columns[i].Caption;
                }
                catch (Exception)
                {
                    
                }
            }
             
            for (int i = 0; i < DtableExist.Rows.Count; i++)
            {
                // Each row starts from a new MainFeilds, so a field the row does not set stays at
                // its default instead of keeping the previous row's value.
                Class_Main.MainFeilds f = new Class_Main.MainFeilds();
                // These three start as empty strings so they are never null at insert time even
                // when their try blocks fail before reaching them.
                f.EmplDat = "";
                f.Father_Fnam = "";
                f.ExpDate = "";
                try
                {
                    // Removes the characters left by exponent notation: for example "1.2345e+5"
                    // becomes "12345". The digits are kept as they appear, so this only helps when
                    // the mantissa holds the whole number.
                    f.RadifBimehShodeh_Num = (DtableExist.Rows[i]["RadifBimehShodeh"].ToString().Replace("e", "").Replace("+", "").Replace(".", ""));
                    // ReplaceByNum runs only when Is_Valid_Num rejects the value; valid numbers
                    // are kept as they are.
                    if (!controlclass.Is_Valid_Num(f.RadifBimehShodeh_Num))
                    {
                        f.RadifBimehShodeh_Num = controlclass.ReplaceByNum(f.RadifBimehShodeh_Num);
                    }
                    // Marks records that came from an Access import; the Excel imports use 2.
                    f.ImportFlag = 1;
                    f.CodeJensiat_FK = DtableExist.Rows[i]["CodeJensiat"].ToString();
                    f.FName = Helper.AdvancedcleanString(DtableExist.Rows[i]["Name"].ToString());
                    f.LName = Helper.AdvancedcleanString(DtableExist.Rows[i]["Family"].ToString());
                    f.BirthDat = DtableExist.Rows[i]["DateOfBirth"].ToString();
                    f.Id_Num = controlclass.ReplaceByNum(DtableExist.Rows[i]["ShomareShenasnameh"].ToString());
                    f.Meli_Cod = controlclass.ReplaceByNum(DtableExist.Rows[i]["CodeMelli"].ToString());
                    // Same exponent clean-up as for RadifBimehShodeh, but applied after
                    // ReplaceByNum and only when the value fails Is_Valid_Num.
                    if (!controlclass.Is_Valid_Num(f.Meli_Cod))
                    {
                        f.Meli_Cod = controlclass.ReplaceByNum(f.Meli_Cod).Replace("e", "").Replace("+", "").Replace(".", "");
                    }
                    f.INbook_Num = controlclass.ReplaceByNum(DtableExist.Rows[i]["ShomareDaftarcheBim"].ToString());
                    // Kept in a variable because it is needed twice: by Nesbat below, and later to
                    // default the subordinate code.
                    codeN = DtableExist.Rows[i]["CodeNesbat"].ToString();
                    // Any failed field in this block silently skips the fields after it.
                    try
                    {
                        // A BANK_ID that is empty or not a number throws at once, so the account,
                        // phone, mobile, ActiveFlag, list number, IBAN and expiry date of that row
                        // all keep their defaults.
                        f.Bank_Type_ID = int.Parse(DtableExist.Rows[i]["BANK_ID"].ToString());
                        f.Bank_Account_Number = controlclass.ReplaceByNum(DtableExist.Rows[i]["ACCOUNT_CODE"].ToString());
                        f.Tell_Number = controlclass.ReplaceByNum(DtableExist.Rows[i]["TEL_NUM"].ToString());
                        f.Mob_Number = controlclass.ReplaceByNum(DtableExist.Rows[i]["MOBILE_NUM"].ToString());
                        f.ActiveFlag = DtableExist.Rows[i]["ActiveFlag"].ToString();
                        // Janbazi_Percent stays 0 when this column is empty.
                        if (!String.IsNullOrEmpty(DtableExist.Rows[i]["Janbazi_Percent"].ToString()))
                            f.Janbazi_Percent = int.Parse(DtableExist.Rows[i]["Janbazi_Percent"].ToString());
                        f.List_No = int.Parse(DtableExist.Rows[i]["List_No"].ToString());
                        f.IBAN_NUM = controlclass.ReplaceByNum(DtableExist.Rows[i]["IBAN_NUM"].ToString());
                        f.ExpDate = DtableExist.Rows[i]["ExpDate"].ToString();
                        
                    }
                    catch
                    {

                    }
                    // The source relation code is turned into the stored one here, and the result
                    // alone decides between the main-member branch and the dependent branch below.
                    f.CodeNesbat_FK = Nesbat(codeN, f.CodeJensiat_FK);
                    // Main-member branch: fixes KindCode_FK, registers the member in both lookup
                    // dictionaries, then replaces its number with national code plus "00".
                    if (f.CodeNesbat_FK == "01")
                    {
                        // List types 0 and 1 map the source KindCode through GetKindCod. Types 2,
                        // 3 and 4 use fixed codes: "09", "10" and "17" for main members. Any other
                        // List_Type leaves KindCode_FK unset.
                        if (List_Type == 0 || List_Type==1)
                        {
                            f.KindCode_FK = mainClass.GetKindCod(DtableExist.Rows[i]["KindCode"].ToString());
                        }
                        else if (List_Type == 2)
                            f.KindCode_FK = "09";
                        else if (List_Type == 3)
                            f.KindCode_FK = "10";
                        else if (List_Type == 4)
                            f.KindCode_FK = "17";
                        // Appends "00" unless the number already ends in "00": for example "1234"
                        // becomes "123400", while "123400" stays. A one-character number also
                        // passes the test, because LastIndexOf returns -1 and Length - 2 is -1, so
                        // it gets no suffix.
                        if (!(f.RadifBimehShodeh_Num.LastIndexOf("00") == f.RadifBimehShodeh_Num.Length - 2))
                        {
                            f.RadifBimehShodehAsli_Num = f.RadifBimehShodeh_Num + "00";
                            f.RadifBimehShodeh_Num = f.RadifBimehShodeh_Num + "00";
                        }
                        else
                        {
                            f.RadifBimehShodehAsli_Num = f.RadifBimehShodeh_Num;
                        }
                        try
                        {
                            // When cleanNumber throws, the raw RadifBimehShodeh cell is used as
                            // the personnel code instead.
                            f.PersonnelCode = Helper.cleanNumber(DtableExist.Rows[i]["PersonelCode"].ToString());
                        }
                        catch
                        {
                            f.PersonnelCode = DtableExist.Rows[i]["RadifBimehShodeh"].ToString();
                        }
                        // Dictionary.Add throws on a key already present, so a second main member
                        // with the same number, or with the same personnel code, ends in the outer
                        // catch and goes to the error table. When only the second Add throws, the
                        // first key stays registered.
                        ListInsAsliNumForMeli.Add(f.RadifBimehShodeh_Num, f.Meli_Cod + "00");
                        ListInsAsliNumForPersonel.Add(f.PersonnelCode, f.Meli_Cod + "00");
                        // The stored number of a main member comes from the national code, not
                        // from the source. For example, national code "0012345678" gives
                        // "001234567800", and both this member's number and its main number take
                        // that value.
                        f.RadifBimehShodeh_Num = controlclass.ReplaceByNum(f.Meli_Cod) + "00";
                        f.RadifBimehShodehAsli_Num = f.RadifBimehShodeh_Num;
                    }
                    else
                    {
                        // Dependents use their own fixed codes for list types 2 and 3 ("03" and
                        // "11"), while type 4 uses "17" as for main members.
                        if (List_Type == 0 || List_Type == 1)
                        {
                            f.KindCode_FK = mainClass.GetKindCod(DtableExist.Rows[i]["KindCode"].ToString());
                        }
                        else if (List_Type == 2)
                            f.KindCode_FK = "03";
                        else if (List_Type == 3)
                            f.KindCode_FK = "11";
                        else if (List_Type == 4)
                            f.KindCode_FK = "17";
                        // The dependent's RadifBimehShodehAsli cell is tried four ways: as given,
                        // with "00" appended, with its last two characters removed, and finally
                        // through the PersonelCode cell. With source value "1234", the first try
                        // misses and "123400" matches a main member registered above. A value
                        // shorter than two characters makes Remove throw, and the row goes to the
                        // error table.
                        if (ListInsAsliNumForMeli.ContainsKey(DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim()))
                            f.RadifBimehShodehAsli_Num = ListInsAsliNumForMeli[DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim()];
                        else if (ListInsAsliNumForMeli.ContainsKey(DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim() + "00"))
                            f.RadifBimehShodehAsli_Num = ListInsAsliNumForMeli[DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim() + "00"];
                        else if (ListInsAsliNumForMeli.ContainsKey(DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim().Remove(DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim().Length - 2, 2)))
                            f.RadifBimehShodehAsli_Num = ListInsAsliNumForMeli[DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim().Remove(DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim().Length - 2, 2)];
                        else if (ListInsAsliNumForPersonel.ContainsKey(DtableExist.Rows[i]["PersonelCode"].ToString().Trim()))
                            f.RadifBimehShodehAsli_Num = ListInsAsliNumForPersonel[DtableExist.Rows[i]["PersonelCode"].ToString().Trim()];
                        else
                        {
                            // No main member matched, so the row is counted, copied to the error
                            // table, and skipped before any insert.
                            errCount++;
                            ErrorDt.Rows.Add(DtableExist.Rows[i].ItemArray);
                            continue;
                        }

                        f.RadifBimehShodehAsli_Num = controlclass.ReplaceByNum(f.RadifBimehShodehAsli_Num);
                       
                        // Counts this dependent for its main member; the first dependent gets 1.
                        if (ListCountForMeli.ContainsKey(f.RadifBimehShodehAsli_Num))
                            ListCountForMeli[f.RadifBimehShodehAsli_Num] = ListCountForMeli[f.RadifBimehShodehAsli_Num] + 1;
                        else
                            ListCountForMeli.Add(f.RadifBimehShodehAsli_Num, 1);

                       
                        f.PersonnelCode = f.RadifBimehShodeh_Num;
                        // When the main number ends in "00", the two zeros are replaced by the
                        // count as two digits: main "001234567800" with count 1 gives
                        // "001234567801", and count 12 gives "001234567812". From 100 on the count
                        // is three digits long. A main number not ending in "00" leaves the source
                        // RadifBimehShodeh in place.
                        if (f.RadifBimehShodehAsli_Num.LastIndexOf("00") == f.RadifBimehShodehAsli_Num.Length - 2)
                        {
                            int tedaditem = ListCountForMeli[f.RadifBimehShodehAsli_Num];
                            f.RadifBimehShodeh_Num = f.RadifBimehShodehAsli_Num.Remove(f.RadifBimehShodehAsli_Num.Length - 2, 2)
                                      + (tedaditem < 10 ? "0" + tedaditem.ToString() : tedaditem.ToString());
                        }

                        // The personnel code is set again after the renumbering so it matches the
                        // final RadifBimehShodeh.
                        f.PersonnelCode = f.RadifBimehShodeh_Num;

                        if (!controlclass.Is_Valid_Num(f.RadifBimehShodehAsli_Num))
                        {
                            f.RadifBimehShodehAsli_Num = controlclass.ReplaceByNum(f.RadifBimehShodehAsli_Num);
                        }
                    }

                    // List type 3 replaces the national code of every row whose code fails
                    // is_valid_melli_cod or is above 9900000000. With the counter at 1000000000,
                    // adding 10 gives "1000000010", removing the character at index 9 gives
                    // "100000001", and Get_National_CodeDigit turns that into the stored code. The
                    // next replacement starts from "100000002".
                    if (List_Type == 3)
                    {
                        // The validity check runs first, so long.Parse only sees codes that
                        // is_valid_melli_cod accepted; a parse failure still sends the row to the
                        // outer catch.
                        if (!controlclass.is_valid_melli_cod(f.Meli_Cod) || long.Parse(f.Meli_Cod) > 9900000000)
                        {
                            lngLastMelicod += 10;
                            // Remove(9, 1) needs at least ten characters; a shorter counter value
                            // throws and the row goes to the error table.
                            string strLastMelicod = lngLastMelicod.ToString().Remove(9, 1);
                            strLastMelicod = helper.Get_National_CodeDigit(strLastMelicod);
                            f.Meli_Cod = strLastMelicod;
                        }
                    }
                    // List type 4 applies the same replacement to main members only; dependents
                    // keep their national codes.
                    if (List_Type == 4)
                    {
                        if (f.CodeNesbat_FK == "01")
                        {
                            if (!controlclass.is_valid_melli_cod(f.Meli_Cod) || long.Parse(f.Meli_Cod) > 9900000000)
                            {
                                lngLastMelicod += 10;
                                string strLastMelicod = lngLastMelicod.ToString().Remove(9, 1);
                                strLastMelicod = helper.Get_National_CodeDigit(strLastMelicod);
                                f.Meli_Cod = strLastMelicod;
                            }
                        }
                    }

                    try
                    {
                        // Fields are read in order, and the first failure skips the rest: a
                        // non-numeric MaritalStatus, for example, leaves FirstInsuranceId unread
                        // and Insrnc_IdFk at its default.
                        f.Father_Fnam = Helper.AdvancedcleanString(DtableExist.Rows[i]["FatherName"].ToString());
                        f.EmplDat = DtableExist.Rows[i]["EmploymentDate"].ToString();
                        f.Marital_Cod = int.Parse(DtableExist.Rows[i]["MaritalStatus"].ToString());
                        f.Insrnc_IdFk = int.Parse(DtableExist.Rows[i]["FirstInsuranceId"].ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Relation codes 1 to 9 default to subordinate code "1", and others to
                        // "2". A non-empty SubordinateCode column overrides the default. A
                        // non-numeric relation code leaves it empty.
                        if (1 <= int.Parse(codeN.Trim()) && int.Parse(codeN.Trim()) <= 9)
                            f.SubordinateCod_FK = "1";
                        else f.SubordinateCod_FK = "2";
                        if (!String.IsNullOrEmpty(DtableExist.Rows[i]["SubordinateCode"].ToString()))
                            f.SubordinateCod_FK = DtableExist.Rows[i]["SubordinateCode"].ToString().Trim();
                    }
                    catch
                    {
                    }
                    // Every imported record starts with status "0".
                    f.Status_Typ = "0";

                    try
                    {
                        // Both numbers must be present; a row that reached here without either is
                        // counted as an error without trying the insert.
                        if (f.RadifBimehShodehAsli_Num != null && f.RadifBimehShodehAsli_Num != "" && f.RadifBimehShodeh_Num != null && f.RadifBimehShodeh_Num != "")
                        {
                            // errCount is passed by reference, so any change Insert makes to it is
                            // kept. A false result only copies the row to the error table here.
                            if (!mainClass.Insert(f, ref errCount))
                            {
                                ErrorDt.Rows.Add(DtableExist.Rows[i].ItemArray);
                            }
                        }
                        else
                        {
                            errCount++;
                            ErrorDt.Rows.Add(DtableExist.Rows[i].ItemArray);

                        }
                    }
                    catch (System.Data.OleDb.OleDbException)
                    {
                        errCount++;
                        ErrorDt.Rows.Add(DtableExist.Rows[i].ItemArray);
                    }
                    
                }
                catch (Exception)
                {
                    // Any other exception in the row, such as a failed parse, a duplicate
                    // dictionary key or a too-short string, counts the row and copies it to the
                    // error table.
                    errCount++;
                    ErrorDt.Rows.Add(DtableExist.Rows[i].ItemArray);
                }
            }
            // The warning shows the number of rows not transferred, and the same text is saved in
            // frmSMain2.LastAlertMSG.
            if (errCount > 0)
            {
               FarsiMessageBox.MsgBox.ShowMessage(0, "تعداد" + errCount + "رديف به علت  خطا در داده های ورودی انتقال نيافت", "هشدار", "پیام بسته شود", "", "",
                          System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning,
                          System.Windows.Forms.MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
               frmSMain2.LastAlertMSG = "تعداد" + errCount +
                                          "رديف به علت  خطا در داده های ورودی انتقال نيافت";
                if (ErrorDt.Rows.Count > 0)
                {
                    DataSet ds = new DataSet();
                    ErrorDt.TableName = "Access_Error";
                    ds.Tables.Add(ErrorDt);
                    // The file name contains the short date with "/" replaced by "_", so a second
                    // import on the same day writes to the same path; the date format depends on
                    // the current culture.
                    helper.exportToExcel(ds, Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\Access_Error_" + DateTime.Now.ToShortDateString().Replace("/", "_") + ".xls");
                }
            }
            // Closes the connection that Class_Main used for the inserts.
            mainClass.CloseConnectionToDB();
        }
        /// <summary>
        /// Same flow as Import_AccessFile, with three differences. KindCode_FK comes from the
        /// source KindCode, zero-padded, and main-member codes "10" and "09" become "11" and "03"
        /// on dependents, whatever List_Type is. List type 4 gives every main member a generated
        /// national code. The error table has one extra column.
        /// </summary>
        public void Import_AccessFile1(int List_Type)
        {
            Class_PolicyHolder classpc = new Class_PolicyHolder();
            Class_PolicyHolder.PolicyFeilds p = new Class_PolicyHolder.PolicyFeilds();
            Dictionary<string, int> ListCountForMeli = new Dictionary<string, int>();
            Dictionary<string, string> ListInsAsliNumForMeli = new Dictionary<string, string>();
            Dictionary<string, string> ListInsAsliNumForPersonel = new Dictionary<string, string>();
            DataTable DtableExist = this.GetAll();
            string codeN = "";
            int errCount = 0;
            DataTable ErrorDt = DtableExist.Clone();
            Helper helper = new Helper();
            helper.initAllCaption(DtableExist);
            classpc.GetOnce(p);
            long lngLastMelicod = mainClass.GetLastNCode();
            ErrorDt = DtableExist.Clone();
            // Rows copied from the source fill every column but this one, which stays empty in the
            // export.
            ErrorDt.Columns.Add("اشکال");
            for (int i = 0; i < ErrorDt.Columns.Count; i++)
            {
                try
                {
                    ErrorDt.Columns[i].DataType = typeof(string);
                    ErrorDt.Columns[i].ColumnName = ErrorDt.Columns[i].Caption;
                }
                catch (Exception)
                {
                }
            }
            for (int i = 0; i < DtableExist.Rows.Count; i++)
            {
                Class_Main.MainFeilds f = new Class_Main.MainFeilds();
                f.EmplDat = "";
                f.Father_Fnam = "";
                try
                {
                    f.RadifBimehShodeh_Num = (DtableExist.Rows[i]["RadifBimehShodeh"].ToString().Replace("e", "").Replace("+", "").Replace(".", ""));
                    if (!controlclass.Is_Valid_Num(f.RadifBimehShodeh_Num))
                    {
                        f.RadifBimehShodeh_Num = controlclass.ReplaceByNum(f.RadifBimehShodeh_Num);
                    }
                    f.ImportFlag = 1;
                    f.CodeJensiat_FK = DtableExist.Rows[i]["CodeJensiat"].ToString();
                    f.FName = Helper.AdvancedcleanString(DtableExist.Rows[i]["Name"].ToString());
                    f.LName = Helper.AdvancedcleanString(DtableExist.Rows[i]["Family"].ToString());
                    f.BirthDat = DtableExist.Rows[i]["DateOfBirth"].ToString();
                    // Set here as the raw cell. If the later block fails before it pads and maps
                    // the code (for example on a non-numeric MaritalStatus), this unpadded value
                    // is what gets inserted.
                    f.KindCode_FK = DtableExist.Rows[i]["KindCode"].ToString();
                    f.Id_Num = controlclass.ReplaceByNum(DtableExist.Rows[i]["ShomareShenasnameh"].ToString());
                    f.Meli_Cod = controlclass.ReplaceByNum(DtableExist.Rows[i]["CodeMelli"].ToString());
                    if (!controlclass.Is_Valid_Num(f.Meli_Cod))
                    {
                        f.Meli_Cod = controlclass.ReplaceByNum(f.Meli_Cod).Replace("e", "").Replace("+", "").Replace(".", "");
                    }
                    f.INbook_Num = controlclass.ReplaceByNum(DtableExist.Rows[i]["ShomareDaftarcheBim"].ToString());
                    codeN = DtableExist.Rows[i]["CodeNesbat"].ToString();
                    try
                    {
                        f.Bank_Type_ID = int.Parse(DtableExist.Rows[i]["BANK_ID"].ToString());
                        f.Bank_Account_Number = controlclass.ReplaceByNum(DtableExist.Rows[i]["ACCOUNT_CODE"].ToString());
                        f.Tell_Number = controlclass.ReplaceByNum(DtableExist.Rows[i]["TEL_NUM"].ToString());
                        f.Mob_Number = controlclass.ReplaceByNum(DtableExist.Rows[i]["MOBILE_NUM"].ToString());
                        f.ActiveFlag = DtableExist.Rows[i]["ActiveFlag"].ToString();
                        if (!String.IsNullOrEmpty(DtableExist.Rows[i]["Janbazi_Percent"].ToString()))
                            f.Janbazi_Percent = int.Parse(DtableExist.Rows[i]["Janbazi_Percent"].ToString());
                        f.List_No = int.Parse(DtableExist.Rows[i]["List_No"].ToString());
                    }
                    catch
                    {
                    }
                    f.CodeNesbat_FK = Nesbat(codeN, f.CodeJensiat_FK);
                    // Unlike Import_AccessFile, this branch sets no KindCode_FK by list type; the
                    // kind code is handled in the later block.
                    if (f.CodeNesbat_FK == "01")
                    {
                        if (!(f.RadifBimehShodeh_Num.LastIndexOf("00") == f.RadifBimehShodeh_Num.Length - 2))
                        {
                            f.RadifBimehShodehAsli_Num = f.RadifBimehShodeh_Num + "00";
                            f.RadifBimehShodeh_Num = f.RadifBimehShodeh_Num + "00";
                        }
                        else
                        {
                            f.RadifBimehShodehAsli_Num = f.RadifBimehShodeh_Num;
                        }
                        try
                        {
                            f.PersonnelCode = Helper.cleanNumber(DtableExist.Rows[i]["PersonelCode"].ToString());
                        }
                        catch
                        {
                            f.PersonnelCode = DtableExist.Rows[i]["RadifBimehShodeh"].ToString();
                        }
                        ListInsAsliNumForMeli.Add(f.RadifBimehShodeh_Num, f.Meli_Cod + "00");
                        ListInsAsliNumForPersonel.Add(f.PersonnelCode, f.Meli_Cod + "00");
                        f.RadifBimehShodeh_Num = controlclass.ReplaceByNum(f.Meli_Cod) + "00";
                        f.RadifBimehShodehAsli_Num = f.RadifBimehShodeh_Num;
                    }
                    else
                    {
                        if (ListInsAsliNumForMeli.ContainsKey(DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim()))
                            f.RadifBimehShodehAsli_Num = ListInsAsliNumForMeli[DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim()];
                        else if (ListInsAsliNumForMeli.ContainsKey(DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim() + "00"))
                            f.RadifBimehShodehAsli_Num = ListInsAsliNumForMeli[DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim() + "00"];
                        else if (ListInsAsliNumForMeli.ContainsKey(DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim().Remove(DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim().Length - 2, 2)))
                            f.RadifBimehShodehAsli_Num = ListInsAsliNumForMeli[DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim().Remove(DtableExist.Rows[i]["RadifBimehShodehAsli"].ToString().Trim().Length - 2, 2)];
                        else if (ListInsAsliNumForPersonel.ContainsKey(DtableExist.Rows[i]["PersonelCode"].ToString().Trim()))
                            f.RadifBimehShodehAsli_Num = ListInsAsliNumForPersonel[DtableExist.Rows[i]["PersonelCode"].ToString().Trim()];
                        else
                        {
                            errCount++;
                            ErrorDt.Rows.Add(DtableExist.Rows[i].ItemArray);
                            continue;
                        }
                        f.RadifBimehShodehAsli_Num = controlclass.ReplaceByNum(f.RadifBimehShodehAsli_Num);
                        if (ListCountForMeli.ContainsKey(f.RadifBimehShodehAsli_Num))
                            ListCountForMeli[f.RadifBimehShodehAsli_Num] = ListCountForMeli[f.RadifBimehShodehAsli_Num] + 1;
                        else
                            ListCountForMeli.Add(f.RadifBimehShodehAsli_Num, 1);
                        f.PersonnelCode = f.RadifBimehShodeh_Num;
                        if (f.RadifBimehShodehAsli_Num.LastIndexOf("00") == f.RadifBimehShodehAsli_Num.Length - 2)
                        {
                            int tedaditem = ListCountForMeli[f.RadifBimehShodehAsli_Num];
                            f.RadifBimehShodeh_Num = f.RadifBimehShodehAsli_Num.Remove(f.RadifBimehShodehAsli_Num.Length - 2, 2)
                                      + (tedaditem < 10 ? "0" + tedaditem.ToString() : tedaditem.ToString());
                        }
                        f.PersonnelCode = f.RadifBimehShodeh_Num;
                        if (!controlclass.Is_Valid_Num(f.RadifBimehShodehAsli_Num))
                        {
                            f.RadifBimehShodehAsli_Num = controlclass.ReplaceByNum(f.RadifBimehShodehAsli_Num);
                        }
                    }
                    // For list type 4 the last condition is true for every main member whose code
                    // is at most 9900000000, so main members always get a generated code.
                    // Dependents are replaced only when their code is invalid or above the limit.
                    if (List_Type == 4)
                    {
                        if (!controlclass.is_valid_melli_cod(f.Meli_Cod) || long.Parse(f.Meli_Cod) > 9900000000 || (long.Parse(f.Meli_Cod) <= 9900000000 && f.CodeNesbat_FK == "01"))
                        {
                            lngLastMelicod += 10;
                            string strLastMelicod = lngLastMelicod.ToString().Remove(9, 1);
                            strLastMelicod = helper.Get_National_CodeDigit(strLastMelicod);
                            f.Meli_Cod = strLastMelicod;
                        }
                    }
                    try
                    {
                        f.Father_Fnam = Helper.AdvancedcleanString(DtableExist.Rows[i]["FatherName"].ToString());
                        f.EmplDat = DtableExist.Rows[i]["EmploymentDate"].ToString();
                        f.Marital_Cod = int.Parse(DtableExist.Rows[i]["MaritalStatus"].ToString());
                        // A one-digit kind code is padded: "9" becomes "09". A dependent whose
                        // code is "09" is then stored as "03".
                        string KindCode = DtableExist.Rows[i]["KindCode"].ToString();
                        if (KindCode.Length == 1)
                            KindCode = KindCode.Insert(0, "0");
                        f.KindCode_FK = KindCode;
                        if (f.KindCode_FK == "10" && f.CodeNesbat_FK != "01") f.KindCode_FK = "11";
                        else if (f.KindCode_FK == "09" && f.CodeNesbat_FK != "01") f.KindCode_FK = "03";
                        f.Insrnc_IdFk = int.Parse(DtableExist.Rows[i]["FirstInsuranceId"].ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (1 <= int.Parse(codeN.Trim()) && int.Parse(codeN.Trim()) <= 9)
                            f.SubordinateCod_FK = "1";
                        else f.SubordinateCod_FK = "2";
                        if (!String.IsNullOrEmpty(DtableExist.Rows[i]["SubordinateCode"].ToString()))
                            f.SubordinateCod_FK = DtableExist.Rows[i]["SubordinateCode"].ToString().Trim();

                    }
                    catch
                    {
                    }
                    f.Status_Typ = "0";
                    try
                    {
                        if (f.RadifBimehShodehAsli_Num != null && f.RadifBimehShodehAsli_Num != "" && f.RadifBimehShodeh_Num != null && f.RadifBimehShodeh_Num != "")
                        {
                            // Unlike Import_AccessFile, a false result from Insert also adds one
                            // to errCount here, on top of anything Insert itself does through the
                            // reference.
                            if (!mainClass.Insert(f, ref errCount))
                            {
                                errCount++;
                                ErrorDt.Rows.Add(DtableExist.Rows[i].ItemArray);
                            }
                        }
                        else
                        {
                            errCount++;
                            ErrorDt.Rows.Add(DtableExist.Rows[i].ItemArray);
                        }
                    }
                    catch (System.Data.OleDb.OleDbException)
                    {
                        errCount++;
                        ErrorDt.Rows.Add(DtableExist.Rows[i].ItemArray);
                    }
                }
                catch (Exception)
                {
                    errCount++;
                    ErrorDt.Rows.Add(DtableExist.Rows[i].ItemArray);
                }
            }
            if (errCount > 0)
            {
                FarsiMessageBox.MsgBox.ShowMessage(0, "تعداد" + errCount + "رديف به علت خطا در داده های ورودی انتقال نيافت", "هشدار", "پیام بسته شود", "", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                frmSMain2.LastAlertMSG = "تعداد" + errCount +
                                          "رديف به علت خطا در داده های ورودی انتقال نيافت";
                if (ErrorDt.Rows.Count > 0)
                {
                    //Convert to Excel
                    DataSet ds = new DataSet();
                    ErrorDt.TableName = "Access_Error";
                    ds.Tables.Add(ErrorDt);
                    helper.exportToExcel(ds, Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\Access_Error_" + DateTime.Now.ToShortDateString().Replace("/", "_") + ".xls");
                }
            }
            mainClass.CloseConnectionToDB();
        }

        /// <summary>
        /// Removes the separators / \ . , | - _ from a date string: "1370/05/12" becomes
        /// "13700512". Other characters, including spaces, are left in place.
        /// </summary>
        public string ClearDate(string OldDate)
        {
            var symbols = new[] { "/", "\\", ".", ",", "|", "-", "_" };
            foreach (var item in symbols)
            {
                OldDate = OldDate.Replace(item, "");
            }
            return OldDate;
        }
        /// <summary>
        /// Imports main members from an Excel sheet. The sheet is first copied into a Main2 table,
        /// or read as an XML spreadsheet when the copy fails. Every data row becomes a main member
        /// whose number is its national code plus "00". The method returns 1 when the user declines
        /// after the card-number warning. Otherwise it returns importResult: -1 for no rows, 0
        /// after a database error, 1 after any other row error or when all rows succeed.
        /// ImportedCount grows by one for each row inserted.
        /// </summary>
        public int Import_ExcelFile(string excelConnStr, ref int ImportedCount, int ListType, string FileMainPath,string ListNo)
        {
            Helper helper = new Helper();
            DataTable ErrorDt = new DataTable();
            // Opened only for the SELECT INTO that copies the sheet, then closed.
            OleDbConnection myexcelConncheck = new OleDbConnection(excelConnStr);
            DataTable dt = new DataTable();
            // Connection used to drop Main2 and read it back.
            Class_Connect myClass = new Class_Connect();
            OleDbCommand myCommand = new OleDbCommand();
            int errCount = 0;
            bool readFromXml = false;
            int importResult = 1;
            int returnStatus = 0;
            // An old Main2 is dropped first so the SELECT INTO below can create it again; a
            // failure, for example when the table does not exist, is ignored.
            try
            {
                myClass.Open();
                OleDbCommand myCmd = new OleDbCommand("drop table Main2 ", myClass.oledbconn);
                myCmd.ExecuteNonQuery();
                myClass.Close();

            }
            catch
            {
                myClass.Close();
            }
            finally
            {
                try
                {
                    // Copies the sheet named sheet1 into a new Main2 table in darman8.mdb, which
                    // sits beside the program.
                    myCommand.CommandText = "SELECT * INTO [MS Access;Database=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "darman8.mdb") + ";PWD=DB_PASSWORD_PLACEHOLDER].[Main2] FROM [sheet1$]";
                    myCommand.Connection = myexcelConncheck;
                    myexcelConncheck.Open();
                    myCommand.ExecuteNonQuery();
                    myexcelConncheck.Close();
                   
                    // The connection opened here stays open until the policy settings and
                    // GetLastNCode have been read below.
                    string strSQLMain = "select * from Main2";                    
                    myClass.Open();
                    dt = myClass.Select(strSQLMain);
                    ErrorDt = dt.Clone();
                    // dt.Rows[0] throws when Main2 is empty, which sends an empty sheet to the XML
                    // fallback.
                    object[] items = dt.Rows[0].ItemArray;
                    // The error table takes the sheet's first row as its column names and turns
                    // every column into a string column. A header cell repeated in two columns
                    // throws DuplicateNameException, and that also leads to the XML fallback.
                    for (int i = 0; i < items.Length; i++)
                    {
                        ErrorDt.Columns[i].DataType = typeof(string);
                        ErrorDt.Columns[i].ColumnName = items[i].ToString();
                    }
                    // These renames let the dt.Select filters below refer to the account-number
                    // and personnel-code columns by name. They need the sheet to have at least 15
                    // columns.
                    dt.Columns[14].ColumnName = "account_code";
                    dt.Columns[0].ColumnName = "PersonelCode";
                }
                catch (Exception)
                {
                    // An exception from this fallback is not caught and leaves the method.
                    DataSet ds = new DataSet();
                    StreamReader s = new StreamReader(FileMainPath);
                    Stream stream = s.BaseStream;
                    // Fallback for XML spreadsheets. The reader uses the first row as the header,
                    // so data starts at row 0, which is why readFromXml moves the start index.
                    ds = ConvertToExcel.ExcelImport.ImportExcelXML(stream, true, true);
                    s.Close();
                    dt = ds.Tables[0];
                    ErrorDt = dt.Clone();
                    dt.Columns[14].ColumnName = "account_code";
                    dt.Columns[0].ColumnName = "PersonelCode";
                    readFromXml = true;
                }
                // Counts account codes 16 characters long that end in 0. With 100 rows and 95 such
                // codes the ratio is 0.95, so the user is asked whether to go on. With no rows, 0
                // divided by 0 as double is NaN, both comparisons are false and no question is
                // asked.
                int tedaddkhalihayerast = dt.Select("len(account_code)=16 and account_code like '%0'").Length;
                if (((double)tedaddkhalihayerast / dt.Rows.Count) >= 0.9 && ((double)tedaddkhalihayerast / dt.Rows.Count) <= 1)
                {
                    DialogResult dialogResult = FarsiMessageBox.MsgBox.ShowMessage(0, "تعداد شماره های کارت با رقم صفر موجود در سمت راست بیش از تعداد معمول می باشد. لطفا اطلاعات افراد اصلی را از طریق فایل های استاندارد سیستم انتقال دهید. آیا مایل به ادامه انتقال اطلاعات می باشید؟", "توجه", "ادامه", "انصراف", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    // A No answer sets returnStatus to 1. That skips the import, the warnings and
                    // the error export, and the method returns 1.
                    if (DialogResult.No == dialogResult)
                    {
                        returnStatus = 1;
                    }
                    else
                    {
                        returnStatus = 0;
                    }
                }
                if (returnStatus == 0)
                {
                    returnStatus = 0;
                    #region MyRegion
                    Class_PolicyHolder p = new Class_PolicyHolder();
                    Class_PolicyHolder.PolicyFeilds fPolicy = new Class_PolicyHolder.PolicyFeilds();
                    p.GetOnce(fPolicy);
                    // The policy's list type decides below whether national codes are generated
                    // and how KindCode_FK is set.
                    int Polistype = fPolicy.ListType;
                    // Read once; every generated code in this import moves this local counter
                    // forward by 10.
                    long lngLastMelicod = mainClass.GetLastNCode();
                    myClass.Close();
                    // For an unexpected column count, empty header cells from column 12 onward are
                    // removed. The loop runs from the last column back, so removing a column
                    // shifts none that are still to be checked.
                    if (dt.Columns.Count != 13 && dt.Columns.Count != 17 && dt.Columns.Count != 18 && dt.Columns.Count != 19)
                    {
                        for (int j = dt.Columns.Count - 1; j >= 12; j--)
                        {
                            if (String.IsNullOrEmpty(dt.Rows[0][j].ToString().Trim()))
                                dt.Columns.Remove(dt.Columns[j]);
                        }

                    }
                    // An empty table marks the result -1, and the loop below then has nothing to
                    // do.
                    if (dt.Rows.Count < 1)
                        importResult = -1;
                    if (importResult != 2)
                    {
                        // Row 0 holds the header when the sheet came through Main2, so data starts
                        // at row 1.
                        int i = 1;
                        if (readFromXml)
                        {
                            i = 0;
                        }
                        for (; i < dt.Rows.Count; i++)
                        {
                            // Each row starts from a new MainFeilds, so bank, phone, IBAN and
                            // expiry cells that are not read stay empty for this row.
                            Class_Main.MainFeilds f = new Class_Main.MainFeilds();
                            try
                            {
                                // The duplicate check runs on the raw trimmed cell before any
                                // clean-up. Every row whose personnel code appears more than once
                                // in the sheet is rejected: two rows with "5001" both go to the
                                // error table.
                                f.PersonnelCode = dt.Rows[i][0].ToString().Trim();
                                if (dt.Select("PersonelCode='" + f.PersonnelCode.Replace("'", "''") + "'").Length > 1)
                                {
                                    errCount++;
                                    ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                                    continue;
                                }
                                if (!controlclass.Is_Valid_Num(f.PersonnelCode))
                                {
                                    f.PersonnelCode = Helper.cleanNumber(f.PersonnelCode);
                                }
                                // Marks records that came from an Excel import; the Access imports
                                // use 1.
                                f.ImportFlag = 2;
                                // Fixed column layout: 0 personnel code, 1 name, 2 family, 3
                                // father, 4 birth date, 5 Id_Num, 6 national code, 7 employment
                                // date, 8 gender, 9 marital status, 10 kind code, 11 first
                                // insurance, 12 INbook_Num, then 13 bank type, 14 account, 15
                                // phone, 16 mobile, 17 IBAN and 18 expiry date.
                                f.FName = Helper.AdvancedcleanString(dt.Rows[i][1].ToString());//name
                                f.LName = Helper.AdvancedcleanString(dt.Rows[i][2].ToString());//family
                                f.Father_Fnam = Helper.AdvancedcleanString(dt.Rows[i][3].ToString());//father
                                // The same separator and exponent clean-up is applied to every
                                // date and number cell, so a cell read as "1370/05/12" becomes
                                // "13700512".
                                f.BirthDat = ClearDate(dt.Rows[i][4].ToString().Trim().Replace(".", "").Replace("e+0", "").Replace("/", ""));
                                f.Id_Num =  controlclass.ReplaceByNum(dt.Rows[i][5].ToString().Trim().Replace(".", "").Replace("e+0", "").Replace("/", "").Replace("&#", "").Replace("&#x16;", ""));
                                f.Meli_Cod =  controlclass.ReplaceByNum(dt.Rows[i][6].ToString().Trim().Replace(".", "").Replace("e+0", "").Replace("/", "").Replace("&#", "").Replace("&#x16;", ""));
                                // For list types 3 and 4 the national code in the sheet is always
                                // replaced with a generated one, valid or not, using the same
                                // counter steps as the Access import.
                                if (Polistype == 3 || Polistype == 4)
                                {
                                    lngLastMelicod += 10;
                                    string strLastMelicod = lngLastMelicod.ToString().Remove(9, 1);
                                    strLastMelicod = helper.Get_National_CodeDigit(strLastMelicod);
                                    f.Meli_Cod = strLastMelicod;
                                }
                                f.EmplDat = ClearDate(dt.Rows[i][7].ToString().Trim().Replace(".", "").Replace("e+0", "").Replace("/", ""));
                                f.CodeJensiat_FK = controlclass.ReplaceByNum(dt.Rows[i][8].ToString().Trim());//CodeJensiat_FK
                                // A one-digit kind code is padded, so "5" becomes "05"; for list
                                // types 2 to 4 the padded value is then replaced by a fixed code.
                                string t = dt.Rows[i][10].ToString().Trim();
                                if (t.Length == 1)
                                    t = t.Insert(0, "0");
                                f.KindCode_FK = t;
                                if (Polistype == 0 || Polistype == 1)
                                {
                                    f.KindCode_FK = mainClass.GetKindCod(f.KindCode_FK);
                                }
                                else if (Polistype == 2)
                                    f.KindCode_FK = "09";
                                else if (Polistype == 3)
                                    f.KindCode_FK = "10";
                                else if (Polistype == 4)
                                    f.KindCode_FK = "17";
                                // A non-numeric marital status or first-insurance cell throws
                                // here, and the row goes to the error table.
                                f.Marital_Cod = int.Parse(dt.Rows[i][9].ToString().Trim());
                                f.Insrnc_IdFk = int.Parse(dt.Rows[i][11].ToString().Trim());
                                f.INbook_Num =  controlclass.ReplaceByNum(dt.Rows[i][12].ToString().Trim().Replace(".", "").Replace("e+0", "").Replace("/", ""));
                                
                                // Every row of this sheet is a main member with subordinate code
                                // "1"; dependents come through Import_ExcelFileChild.
                                f.CodeNesbat_FK = "01";//CodeNesbat_FK
                                
                                f.SubordinateCod_FK = "1";
                                f.Status_Typ = "0";
                                // Example: national code "0012345678" gives RadifBimehShodeh
                                // "001234567800", and the row is its own main member.
                                f.RadifBimehShodeh_Num = f.Meli_Cod + "00";
                                f.RadifBimehShodehAsli_Num = f.RadifBimehShodeh_Num;
                                // A ListNo that is not a number throws for every row, so each row
                                // is reported as an error.
                                f.List_No = int.Parse(ListNo);
                                // The bank, phone, IBAN and expiry cells are read only for sheets
                                // of 17, 18 or 19 columns; any other width leaves those fields
                                // unset.
                                if (dt.Columns.Count == 17 || dt.Columns.Count == 18 || dt.Columns.Count == 19)
                                {
                                    try
                                    {
                                        if (!String.IsNullOrEmpty(dt.Rows[i][13].ToString()))
                                        {
                                            int tmpbankType = int.Parse(dt.Rows[i][13].ToString().Replace(" ", "").Replace("e+0", "").Trim());
                                            // A bank type of 20 or more is stored as 0; a
                                            // non-numeric one throws and skips all the cells after
                                            // it in this block.
                                            f.Bank_Type_ID = tmpbankType < 20 ? tmpbankType : 0;
                                        }
                                        else
                                            f.Bank_Type_ID = 0;
                                        if (!String.IsNullOrEmpty(dt.Rows[i][14].ToString()))
                                            f.Bank_Account_Number = controlclass.ReplaceByNum(dt.Rows[i][14].ToString().Replace(" ", "").Replace("e+0", "").Trim());
                                        else
                                            f.Bank_Account_Number = string.Empty;
                                        if (!String.IsNullOrEmpty(dt.Rows[i][16].ToString()))
                                        {
                                            f.Mob_Number = controlclass.ReplaceByNum(dt.Rows[i][16].ToString().Replace(" ", "").Replace("e+0", "").Trim());
                                        }
                                        else
                                            f.Mob_Number = string.Empty;
                                        if (!String.IsNullOrEmpty(dt.Rows[i][15].ToString()))
                                            f.Tell_Number = controlclass.ReplaceByNum(dt.Rows[i][15].ToString().Replace(" ", "").Replace("e+0", "").Trim());
                                        else
                                            f.Tell_Number = string.Empty;
                                        if (dt.Columns.Count >= 18)
                                        {
                                            try
                                            {
                                                if (!String.IsNullOrEmpty(dt.Rows[i][17].ToString()))
                                                    f.IBAN_NUM = controlclass.ReplaceByNum(dt.Rows[i][17].ToString().Replace(" ", "").Replace("e+0", "").Trim());
                                                else
                                                    f.IBAN_NUM = string.Empty;
                                            }

                                            catch
                                            {

                                            }
                                        }
                                        if (dt.Columns.Count >= 19)
                                        {
                                            try
                                            {
                                                if (!String.IsNullOrEmpty(dt.Rows[i][18].ToString()))
                                                    f.ExpDate = ClearDate(dt.Rows[i][18].ToString().Trim().Replace(".", "").Replace("e+0", "").Replace("/", ""));
                                                else
                                                    f.ExpDate = string.Empty;
                                            }

                                            catch
                                            {

                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                try
                                {
                                    // Always true here, because the number was just built by
                                    // adding "00" to the national code.
                                    if (f.RadifBimehShodeh_Num != null && f.RadifBimehShodeh_Num != "")
                                    {
                                        // Only the first data row goes through MainControl. A
                                        // message longer than five characters asks the user what
                                        // to do. Yes opens FormTrustInformation and stops the
                                        // import, Cancel stops it, and the remaining button goes
                                        // on with the rows.
                                        if (i == (readFromXml ? 0 : 1))
                                        {
                                            string strerr = controlclass.MainControl(f, ListType);
                                            if (strerr.Length > 5)
                                            {
                                                strerr = "سطر اول فایل بررسی شد.اشکالات سطر اول بشرح زیر اصلاح شود \n" + strerr;
                                                strerr += "\n";
                                                strerr += "\n";
                                                strerr += "با توجه به موارد فوق پیشنهاد میگردد راهنمای تهیه فایل اکسل را مطالعه نمائید";
                                                DialogResult result = FarsiMessageBox.MsgBox.ShowMessage(0, "کاربر گرامی\n" + strerr, "توجه", "مشاهده راهنما", "ادامه", "انصراف", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign);
                                                if (DialogResult.Yes == result)
                                                {
                                                    FormTrustInformation f1 = new FormTrustInformation();
                                                    f1.ShowDialog();
                                                    // break leaves the row loop. The rows not yet read
                                                    // are not imported and are not counted as errors,
                                                    // while Main2 is still dropped and any earlier
                                                    // errors are still reported.
                                                    break;
                                                }
                                                else if (DialogResult.Cancel == result)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        // An empty IBAN rejects the row, so does a sheet with
                                        // fewer than 18 columns or a bank type that is not a
                                        // number, as the IBAN is then not read.
                                        if (String.IsNullOrEmpty(f.Meli_Cod) || String.IsNullOrEmpty(f.FName) || String.IsNullOrEmpty(f.LName) || String.IsNullOrEmpty(f.IBAN_NUM))
                                        {
                                            errCount++;
                                            ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                                            continue;
                                        }
                                        // The mobile cell is read directly from column 16. Any
                                        // non-empty message from CntrlMobileNum rejects the row,
                                        // and a sheet without a column 16 throws and also rejects
                                        // it.
                                        if (controlclass.CntrlMobileNum(dt.Rows[i][16].ToString().Replace(" ", "").Replace("e+0", "").Trim()) != "")
                                        {
                                            errCount++;
                                            ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                                            continue;
                                        }
                                        // ImportedCount grows only on a successful insert; a
                                        // failed insert copies the row to the error table, and
                                        // errCount is left to Insert through the reference.
                                        if (mainClass.Insert(f, ref errCount))
                                        {
                                            ImportedCount++;
                                        }
                                        else
                                        {
                                            ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                                        }
                                    }
                                    else
                                    {
                                        ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                                        errCount++;
                                    }
                                }
                                catch (System.Data.OleDb.OleDbException ex)
                                {
                                    ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                                    // A database error marks the whole result 0, though a later
                                    // non-database error can set it back to 1.
                                    importResult = 0;
                                    if (ex.Message == "The changes you requested to the table were not successful because they would create duplicate values in the index, primary key, or relationship.  Change the data in the field or fields that contain duplicate data, remove the index, or redefine the index to permit duplicate entries and try again.")
                                    {
                                    }
                                    errCount++;
                                }
                            }
                            catch (Exception)
                            {
                                ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                                errCount++;
                                // The last error type seen decides the returned value: a database
                                // error on one row followed by a parse error on a later row
                                // returns 1.
                                importResult = 1;                                
                            }
                        }
                    }
                    #endregion

                }
            }
            // Main2 is dropped again only when it was used; after the XML fallback there is
            // nothing to drop, and a failed drop is ignored.
            try
            {
                myClass.Open();
                if (!readFromXml)
                {
                    OleDbCommand myCmd = new OleDbCommand(" drop table   Main2 ", myClass.oledbconn);
                    myCmd.ExecuteNonQuery();
                }
            }
            catch
            {
            }
            myClass.Close();
            myexcelConncheck.Close();
            // All reporting is skipped when the user declined at the card-number warning.
            if (returnStatus == 0)
            {
                if (errCount > 0)
                {
                    FarsiMessageBox.MsgBox.ShowMessage(0, "تعداد" + errCount + "رديف به علت خطا در داده های ورودی انتقال نيافت", "هشدار", "پیام بسته شود", "", "",
                                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning,
                                     System.Windows.Forms.MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    if (ErrorDt.Rows.Count > 0)
                    {
                        ErrorDt.TableName = "ErrorTable";
                        for (int rows = 0; rows < ErrorDt.Rows.Count; rows++)
                        {
                            for (int column = 0; column < ErrorDt.Columns.Count; column++)
                            {
                                
                                // Every cell that prints as empty, DBNull included, is set to an
                                // empty string before the export, so the exported sheet has no
                                // DBNull cells.
                                ErrorDt.Rows[rows][column] = String.IsNullOrEmpty(ErrorDt.Rows[rows][column].ToString()) ? "" : ErrorDt.Rows[rows][column].ToString();
                            }
                        }
                        DataSet ds = new DataSet();
                        ds.Tables.Add(ErrorDt);
                        Class_PolicyHolder classp = new Class_PolicyHolder();
                        Class_PolicyHolder.PolicyFeilds fPolicy = new Class_PolicyHolder.PolicyFeilds();
                        classp.GetOnce(fPolicy);
                        // Slashes are removed from both paths so they can be compared. If the user
                        // is re-importing today's Main_Error file from the desktop, the new error
                        // file gets the time added to its name and does not overwrite the file
                        // just read.
                        string filename = FileMainPath.Replace("/", "").Replace("\\", "");
                        if (filename != (Environment.GetFolderPath(Environment.SpecialFolder.Desktop).Replace("\\", "").Replace("/", "") + "Main_Error_" + fPolicy.ContractNum.Replace("/", "_") + "_" + DateTime.Now.ToShortDateString().Replace("/", "_") + ".xls"))
                            helper.exportToExcel(ds, Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "/Main_Error_" + fPolicy.ContractNum.Replace("/", "_") + "_" + DateTime.Now.ToShortDateString().Replace("/", "_") + ".xls");
                        else
                            helper.exportToExcel(ds, Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "/Main_Error_" + fPolicy.ContractNum.Replace("/", "_") + "_" + DateTime.Now.ToShortDateString().Replace("/", "_") + "_" + DateTime.Now.ToShortTimeString().Replace(":", "").Replace(" ", "") + ".xls");

                        FarsiMessageBox.MsgBox.ShowMessage(0, "ردیف های مشکل دار در فایلی به نام Main_Error  \n روی دسکتاپ ذخیره شده است که پس از اصلاح میتوانید مجددا فایل را در برنامه وارد کنید", "هشدار", "پیام بسته شود", "", "",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning,
                        System.Windows.Forms.MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                }
            }
            else
            {
                return returnStatus;
            }
            
            return importResult;
        }

        /// <summary>
        /// Imports dependents from an Excel sheet. Each row names its main member in column 0, and
        /// that member must already be in the database, found through GetParent. The dependent's
        /// kind code comes from the main member, its gender from the relation text, and its
        /// RadifBimehShodeh from the main number plus the count of dependents already stored. It
        /// returns 1 unless a database error or a failed drop of Main2 set the result to 0.
        /// </summary>
        public int Import_ExcelFileChild(string excelConnStr, ref int ImportedCount, string FileMainPath, string List_No)
        {
            Helper helper = new Helper();
            int importResult = 1;
            DataTable ErrorDt = new DataTable();
            OleDbConnection myexcelConncheck = new OleDbConnection(excelConnStr);
            // One MainFeilds instance serves every row. Each row overwrites the fields it sets,
            // and ExpDate is written only when the sheet has more than 12 columns.
            Class_Main.MainFeilds f = new Class_Main.MainFeilds();
            DataTable dt = new DataTable();
            Class_Connect myClass = new Class_Connect();
            OleDbCommand myCommand = new OleDbCommand();
            int errCount = 0;
            bool readFromXml = false;
            // Same Main2 round trip as in Import_ExcelFile: drop any old table, copy sheet1 into
            // it, and read it back, falling back to the XML reader when that fails.
            try
            {
                myClass.Open();
                OleDbCommand myCmd = new OleDbCommand("drop table Main2 ", myClass.oledbconn);
                myCmd.ExecuteNonQuery();
                myClass.Close();
            }
            catch
            {
                myClass.Close();
            }
            finally
            {
                try
                {
                    myCommand.CommandText = "SELECT * INTO [MS Access;Database=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "darman8.mdb") + ";PWD=DB_PASSWORD_PLACEHOLDER].[Main2] FROM [sheet1$]";
                    myCommand.Connection = myexcelConncheck;
                    myexcelConncheck.Open();
                    myCommand.ExecuteNonQuery();
                    myexcelConncheck.Close();
                    string strSQLMain = "select * from Main2";
                    myClass.Open();
                    dt = myClass.Select(strSQLMain);
                    ErrorDt = dt.Clone();
                    object[] items = dt.Rows[0].ItemArray;
                    for (int i = 0; i < items.Length; i++)
                    {
                        ErrorDt.Columns[i].DataType = typeof(string);
                        ErrorDt.Columns[i].ColumnName = items[i].ToString();
                    }
                    
                }
                catch (Exception)
                {
                    DataSet ds = new DataSet();
                    StreamReader s = new StreamReader(FileMainPath);
                    Stream stream = s.BaseStream;
                    ds = ConvertToExcel.ExcelImport.ImportExcelXML(stream, true, true);
                    s.Close();
                    dt = ds.Tables[0];
                    ErrorDt = dt.Clone();
                    readFromXml = true;
                }
                Class_PolicyHolder p = new Class_PolicyHolder();
                Class_PolicyHolder.PolicyFeilds fPolicy = new Class_PolicyHolder.PolicyFeilds();
                p.GetOnce(fPolicy);
                int Polistype = fPolicy.ListType;
                // The generated-code counter is read once and is used only for list type 4 below.
                long lngLastMelicod = mainClass.GetLastNCode();
                myClass.Close();
                if (importResult != 2)
                {
                    // Row 0 is the header when the sheet came through Main2, so the loop starts at
                    // 1 in that case.
                    int i = 1;
                    if (readFromXml)
                    {
                        i = 0;
                    }
                    for (; i < dt.Rows.Count; i++)
                    {
                        try
                        {
                            // Column layout: 0 main member's number or national code, 1 relation,
                            // 2 name, 3 family, 4 father, 5 birth date, 6 Id_Num, 7 national code,
                            // 8 subordinate, 9 marital status, 10 first insurance, 11 INbook_Num,
                            // 12 optional expiry date.
                            f.Meli_Cod = controlclass.ReplaceByNum(dt.Rows[i][7].ToString().Replace(".", "").Replace("e+0", "").Replace("/", "").Replace("&#", "").Replace("&#x16;", ""));
                            f.RadifBimehShodehAsli_Num = dt.Rows[i][0].ToString().Replace(".", "").Replace("e+0", "").Replace("/", "");
                            if (!controlclass.Is_Valid_Num(f.RadifBimehShodehAsli_Num))
                            {
                                f.RadifBimehShodehAsli_Num = controlclass.ReplaceByNum(f.RadifBimehShodehAsli_Num);
                            }
                            // A row whose main member is not found after both lookups is counted
                            // and skipped before any other field is read.
                            DataTable parent = mainClass.GetParent(f.RadifBimehShodehAsli_Num);
                            if (parent == null)
                            {
                                if (f.RadifBimehShodehAsli_Num.Length > 1)
                                {
                                    // A 10-digit number is a national code, and its main member's
                                    // number is that code plus "00". Otherwise the second lookup
                                    // below repeats the first one unchanged.
                                    if (f.RadifBimehShodehAsli_Num.Length == 10)
                                    {
                                        f.RadifBimehShodehAsli_Num = f.RadifBimehShodehAsli_Num + "00";
                                    }
                                }
                                parent = mainClass.GetParent(f.RadifBimehShodehAsli_Num);
                                if (parent == null)
                                {
                                    ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                                    errCount++;
                                    continue;
                                }
                            }

                            // getCodeNesabt accepts the relation either as a text label or as a
                            // code, padding a single digit.
                            f.CodeNesbat_FK = getCodeNesabt(dt.Rows[i][1].ToString());
                            f.FName = Helper.AdvancedcleanString(dt.Rows[i][2].ToString());
                            f.LName = Helper.AdvancedcleanString(dt.Rows[i][3].ToString());
                            f.BirthDat = ClearDate(dt.Rows[i][5].ToString().Replace(".", "").Replace("e+0", "").Replace("/", ""));
                            f.Id_Num =  controlclass.ReplaceByNum(dt.Rows[i][6].ToString().Replace(".", "").Replace("e+0", "").Replace("/", "").Replace("&#", "").Replace("&#x16;", ""));
                            f.Meli_Cod =  controlclass.ReplaceByNum(dt.Rows[i][7].ToString().Replace(".", "").Replace("e+0", "").Replace("/", "").Replace("&#", "").Replace("&#x16;", ""));
                            // For list type 4, a valid national code above 9900000000 and any
                            // invalid code are replaced with a generated one; a valid code at or
                            // below the limit is kept.
                            if (Polistype == 4)
                            {
                                if (controlclass.is_valid_melli_cod(f.Meli_Cod) && long.Parse(f.Meli_Cod) > 9900000000)
                                {
                                    lngLastMelicod += 10;
                                    string strLastMelicod = lngLastMelicod.ToString().Remove(9, 1);
                                    strLastMelicod = helper.Get_National_CodeDigit(strLastMelicod);
                                    f.Meli_Cod = strLastMelicod;
                                }
                                else if (controlclass.is_valid_melli_cod(f.Meli_Cod) && long.Parse(f.Meli_Cod) <= 9900000000)
                                {
                                    f.Meli_Cod = f.Meli_Cod;
                                }
                                else
                                {
                                    lngLastMelicod += 10;
                                    string strLastMelicod = lngLastMelicod.ToString().Remove(9, 1);
                                    strLastMelicod = helper.Get_National_CodeDigit(strLastMelicod);
                                    f.Meli_Cod = strLastMelicod;
                                }
                            }
                            // Gender is worked out from the relation text in column 1. The
                            // parent's sex is needed because a spouse takes the opposite one. The
                            // parse throws when the parent's CodeJensiat is not an integer, and
                            // the catch below then counts the row and sends it to the error sheet.
                            f.CodeJensiat_FK = getGenderCode(dt.Rows[i][1].ToString().Trim(), int.Parse(parent.Rows[0]["CodeJensiat"].ToString()));//CodeJensiat_FK
                            f.SubordinateCod_FK = getSubordinateCode(dt.Rows[i][8].ToString());
                            f.Father_Fnam = Helper.AdvancedcleanString(dt.Rows[i][4].ToString()); //father                                
                            // The kind code is taken from the main member's row (column index 5 of
                            // GetParent's result) and padded. An empty value gives "00", and
                            // main-member codes "10" and "09" become "11" and "03" for the
                            // dependent.
                            if (String.IsNullOrEmpty(parent.Rows[0][5].ToString()))
                                f.KindCode_FK = "00";
                            else
                            {
                                string t = parent.Rows[0][5].ToString();
                                if (t.Length == 1)
                                    t = t.Insert(0, "0");
                                f.KindCode_FK = t;
                            }
                            if (f.KindCode_FK == "10") f.KindCode_FK = "11";
                            else if (f.KindCode_FK == "09") f.KindCode_FK = "03";
                            // Marital status and first insurance are parsed as integers after
                            // mapping. A short value that is not a number, such as an empty cell,
                            // throws, and the row goes to the error table.
                            f.Marital_Cod = int.Parse(getMaritalCode(dt.Rows[i][9].ToString()));
                            f.Insrnc_IdFk = int.Parse(getInsCode(dt.Rows[i][10].ToString()));                            
                            f.INbook_Num = dt.Rows[i][11].ToString().Replace(".", "").Replace("e+0", "").Replace("/", "");
                            f.Status_Typ = "0";
                            // A List_No that is not a number throws for every row.
                            f.List_No = int.Parse(List_No);
                            if (dt.Columns.Count > 12)
                            {
                                if (!String.IsNullOrEmpty(dt.Rows[i][12].ToString()))
                                {
                                    f.ExpDate = ClearDate(dt.Rows[i][12].ToString().Replace(".", "").Replace("e+0", "").Replace("/", ""));
                                }
                                else
                                    f.ExpDate = "";
                            }
                            if (f.RadifBimehShodehAsli_Num != null && f.RadifBimehShodehAsli_Num != "")
                            {
                                // The stored number of the main member found above replaces
                                // whatever number the sheet gave, so the dependent is tied to the
                                // existing record.
                                string Asli_RadifBimehShodeh = parent.Rows[0]["RadifBimehShodeh"].ToString();
                                // A main member stored with "-1" leaves the row without an insert,
                                // an error count or an error-table entry.
                                if (Asli_RadifBimehShodeh != "-1")
                                {
                                    f.RadifBimehShodehAsli_Num = Asli_RadifBimehShodeh;
                                    // The new dependent's count is the number of dependents
                                    // already stored plus one. Main "001234567800" with two stored
                                    // dependents gives "001234567803". A main number not ending in
                                    // "00", such as "5555", gets the count appended: "555503".
                                    int countChild = mainClass.GetAll_SubMain(Asli_RadifBimehShodeh).Rows.Count;
                                    countChild = countChild + 1;
                                    if (Asli_RadifBimehShodeh[Asli_RadifBimehShodeh.Length - 1] == '0' && Asli_RadifBimehShodeh[Asli_RadifBimehShodeh.Length - 2] == '0')
                                        f.RadifBimehShodeh_Num = Asli_RadifBimehShodeh.Remove(Asli_RadifBimehShodeh.Length - 2, 2)
                                        + (countChild < 10 ? "0" + countChild.ToString() : countChild.ToString());
                                    else
                                        f.RadifBimehShodeh_Num = Asli_RadifBimehShodeh + (countChild < 10 ? "0" + countChild.ToString() : countChild.ToString());
                                    f.PersonnelCode = f.RadifBimehShodeh_Num;
                                    // Only the first data row goes through MainControlChilds. The
                                    // same three-way question as in the main-member import can
                                    // open FormTrustInformation, or stop the loop for both Yes and
                                    // Cancel.
                                    if (i == (readFromXml ? 0 : 1))
                                    {
                                        string strerr = controlclass.MainControlChilds(f);
                                        if (strerr.Length > 5)
                                        {
                                            strerr = "سطر اول فایل بررسی شد.اشکالات سطر اول بشرح زیر اصلاح شود \n" + strerr;
                                            strerr += "\n";
                                            strerr += "\n";
                                            strerr += "با توجه به موارد فوق پیشنهاد میگردد راهنمای تهیه فایل اکسل را مطالعه نمائید";
                                            DialogResult result = FarsiMessageBox.MsgBox.ShowMessage(0, "کاربر گرامی\n" + strerr, "توجه", "مشاهده راهنما", "ادامه", "انصراف", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign);
                                            if (DialogResult.Yes == result)
                                            {
                                                FormTrustInformation f1 = new FormTrustInformation();
                                                f1.ShowDialog();
                                                break;
                                            }
                                            else if (DialogResult.Cancel == result)
                                            {
                                                break;
                                            }
                                        }

                                    }

                                    // A dependent needs a national code, a name and a family name;
                                    // a row missing any of them is rejected before the insert.
                                    if (String.IsNullOrEmpty(f.Meli_Cod) || String.IsNullOrEmpty(f.FName) || String.IsNullOrEmpty(f.LName))
                                    {
                                        errCount++;
                                        ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                                        continue;
                                    }
                                    // ImportedCount grows only when InsertChild succeeds, so later
                                    // rows of the same main member see one more stored dependent
                                    // when their number is counted.
                                    if (mainClass.InsertChild(f, ref errCount))
                                        ImportedCount++;
                                    else
                                    {
                                        ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                                    }
                                }
                            }
                            else
                            {
                                errCount++;
                                ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                            }
                        }
                        catch (System.Data.OleDb.OleDbException ex)
                        {
                            ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                            errCount++;
                            // Any database error on a row makes the method return 0.
                            importResult = 0;
                            if (ex.Message == "The changes you requested to the table were not successful because they would create duplicate values in the index, primary key, or relationship.  Change the data in the field or fields that contain duplicate data, remove the index, or redefine the index to permit duplicate entries and try again.")
                            {
                            }
                        }
                        catch (Exception)
                        {
                            ErrorDt.Rows.Add(dt.Rows[i].ItemArray);
                            errCount++;
                        }
                    }
                }
            }
            // Main2 is dropped only when it was created from the sheet. When the XML fallback was
            // used (readFromXml set), no Main2 table was made.
            myClass.Open();
            try
            {
                if(!readFromXml)
                {
                    OleDbCommand myCmd = new OleDbCommand(" drop table   Main2 ", myClass.oledbconn);
                    myCmd.ExecuteNonQuery();
                }

            }
            catch
            {
                // A failed drop of Main2 also makes the method return 0.
                importResult = 0;
            }
            myClass.Close();
            myexcelConncheck.Close();
            // The warning and the Family_Error export follow the same pattern as in the
            // main-member import, but without the time-suffix check on the file name.
            if (errCount > 0)
            {
                FarsiMessageBox.MsgBox.ShowMessage(0, "تعداد" + errCount + "رديف به علت خطا در داده های ورودی انتقال نيافت", "هشدار", "پیام بسته شود", "", "",
                              System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning,
                              System.Windows.Forms.MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                if (ErrorDt.Rows.Count > 0)
                {
                    ErrorDt.TableName = "ErrorTable";
                    DataSet ds = new DataSet();
                    ds.Tables.Add(ErrorDt);
                    Class_PolicyHolder classp = new Class_PolicyHolder();
                    Class_PolicyHolder.PolicyFeilds fPolicy = new Class_PolicyHolder.PolicyFeilds();
                    classp.GetOnce(fPolicy);
                    helper.exportToExcel(ds, Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "/Family_Error_" + fPolicy.ContractNum.Replace("/", "_") + "_" + DateTime.Now.ToShortDateString().Replace("/", "_") + ".xls");
                    FarsiMessageBox.MsgBox.ShowMessage(0, "ردیف های مشکل دار در فایلی به نام Family_Error_  \n روی دسکتاپ ذخیره شده است که پس از اصلاح میتوانید مجددا فایل را در برنامه وارد کنید", "هشدار", "پیام بسته شود", "", "",
                         System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning,
                         System.Windows.Forms.MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
            }
            return importResult;
        }
    }
}
