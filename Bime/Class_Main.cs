/*
 * Reads and writes the Main table of insured people in an OLE DB database, where each row is a
 * head (CodeNesbat '01') or a family member linked to a head through RadifBimehShodehAsli.
 * Class_Main wraps one Class_Connect and opens and closes it around each call. Insert, update and
 * delete commands bind their values from a MainFeilds object. Select helpers return DataTables or
 * fill a MainFeilds. Renumbering methods rewrite family members' row numbers when a head's code
 * changes. Several methods return a fallback value or false instead of throwing, so callers need
 * to know which ones do.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Bime
{
    /// <summary>
    /// Every method here uses the single myAccess connection wrapper in an Open, command, Close
    /// pattern, so calls on one instance should not overlap.
    /// </summary>
    class Class_Main
    {
        /// <summary>
        /// Shared by all methods; each command is built on myAccess.oledbconn, so Open must run
        /// before ExecuteNonQuery, ExecuteReader or ExecuteScalar.
        /// </summary>
        Class_Connect myAccess = new Class_Connect();

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, and turns
        /// null into an empty literal; for example O'Neil becomes O''Neil. Only the string-built
        /// queries below use it; the parameterised commands do not.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        //اضافه کردن به جدول اصلی
        public bool Insert(MainFeilds myFeilds, ref int ErrorCount, ref string ErrorDesc)
        {
            // Adds one row from myFeilds using the values as given, apart from slashes removed
            // from the birth date. On success it returns true. On any exception it adds one to
            // ErrorCount and returns false. ErrorDesc is set only for the duplicate-index case and
            // is otherwise left as the caller passed it. The connection is closed in finally
            // either way.
            try
            {
                //اضافه کردن به جدول بیمه شدگان جدید
                myAccess.Open();
                // OleDb binds these parameters by position, not by name, so the AddWithValue calls
                // below must follow the column order of this statement exactly; moving or
                // inserting one column means moving the matching AddWithValue to the same place.
                OleDbCommand cmd = new OleDbCommand(" Insert Into Main (RadifBimehShodeh, CodeJensiat, Name, Family, DateOfBirth, KindCode, ShomareShenasnameh, CodeMelli, ShomareDaftarcheBim, CodeNesbat,PersonelCode, RadifBimehShodehAsli,EmploymentDate, FatherName, FirstInsuranceId,SubordinateCode,RecordStatus,MaritalStatus,BANK_ID,ACCOUNT_CODE,TEL_NUM,MOBILE_NUM,ActiveFlag,Janbazi_Percent,List_No,IBAN_NUM,ExpDate) values  (@RadifBimehShodeh, @CodeJensiat, @Name, @Family, @DateOfBirth, @KindCode, @ShomareShenasnameh, @CodeMelli, @ShomareDaftarcheBim, @CodeNesbat, @Personel_Cod, @RadifBimehShodehAsli ,@Empl_dat, @Father_nam,@Insrnc_Id,@SubordinateCod,@Status,@Marital_Cod,@BANK_ID,@ACCOUNT_CODE,@TEL_NUM,@MOBILE_NUM,@ActiveFlag,@Janbazi_Percent,@List_No,@IBAN_Num,@ExpDate)", myAccess.oledbconn);

                cmd.Parameters.AddWithValue("@RadifBimehShodeh", myFeilds.RadifBimehShodeh_Num);
                cmd.Parameters.AddWithValue("@CodeJensiat", myFeilds.CodeJensiat_FK);
                cmd.Parameters.AddWithValue("@Name", myFeilds.FName);
                cmd.Parameters.AddWithValue("@Family", myFeilds.LName);
                // Slashes are stripped before storing, so "1990/05/12" is written as "19900512". A
                // null BirthDat throws here and is counted as a failed insert by the catch.
                cmd.Parameters.AddWithValue("@DateOfBirth", myFeilds.BirthDat.Replace("/", ""));
                cmd.Parameters.AddWithValue("@KindCode", myFeilds.KindCode_FK);
                cmd.Parameters.AddWithValue("@ShomareShenasnameh", myFeilds.Id_Num);
                cmd.Parameters.AddWithValue("@CodeMelli", myFeilds.Meli_Cod);
                cmd.Parameters.AddWithValue("@ShomareDaftarcheBim", myFeilds.INbook_Num);
                cmd.Parameters.AddWithValue("@CodeNesbat", myFeilds.CodeNesbat_FK);
                cmd.Parameters.AddWithValue("@Personel_Cod", myFeilds.PersonnelCode);
                cmd.Parameters.AddWithValue("@RadifBimehShodehAsli", myFeilds.RadifBimehShodehAsli_Num);
                cmd.Parameters.AddWithValue("@Empl_dat", myFeilds.EmplDat);
                cmd.Parameters.AddWithValue("@Father_nam", myFeilds.Father_Fnam);
                cmd.Parameters.AddWithValue("@Insrnc_Id", myFeilds.Insrnc_IdFk);
                cmd.Parameters.AddWithValue("@SubordinateCod", myFeilds.SubordinateCod_FK);
                cmd.Parameters.AddWithValue("@Status", myFeilds.Status_Typ);
                cmd.Parameters.AddWithValue("@Marital_Cod", myFeilds.Marital_Cod);

                cmd.Parameters.AddWithValue("@BANK_ID", myFeilds.Bank_Type_ID);
                cmd.Parameters.AddWithValue("@ACCOUNT_CODE", myFeilds.Bank_Account_Number);
                cmd.Parameters.AddWithValue("@TEL_NUM", myFeilds.Tell_Number);
                cmd.Parameters.AddWithValue("@MOBILE_NUM", myFeilds.Mob_Number);
                cmd.Parameters.AddWithValue("@ActiveFlag", myFeilds.ActiveFlag);
                cmd.Parameters.AddWithValue("@Janbazi_Percent", myFeilds.Janbazi_Percent);
                cmd.Parameters.AddWithValue("@List_No", myFeilds.List_No);
                cmd.Parameters.AddWithValue("@IBAN_Num", myFeilds.IBAN_NUM);
                // In this overload ExpDate keeps any slashes, whereas the ImportFlag overload
                // strips them.
                cmd.Parameters.AddWithValue("@ExpDate", myFeilds.ExpDate);
               
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                // The check needs the text at an index above 0, so a message that begins with this
                // phrase, or one that lacks it, leaves ErrorDesc unchanged while still counting
                // the error.
                if (ex.Message.IndexOf("duplicate values in the index") > 0)
                {
                    ErrorDesc = "اطلاعات وارد شده تکراری می باشند";
                }
                ErrorCount++;
                return false;
            }
            finally
            {
                // Runs on both the success and the failure path, so the connection never stays
                // open after this method returns.
                myAccess.Close();
            }

        }
        //اضافه کردن به جدول اصلی
        public bool Insert(MainFeilds myFeilds, ref int ErrorCount)
        {
            // Like the overload above, but it also writes ImportFlag and passes most text and
            // numeric fields through Helper.cleanNumber or Helper.cleanString before binding. It
            // reports failure only through ErrorCount and the false return value, with no
            // description.
            try
            {
                //اضافه کردن به جدول بیمه شدگان جدید
                myAccess.Open();
                // The column list here has ImportFlag between ActiveFlag and Janbazi_Percent, so
                // the @ImportFlag parameter below is added at that same position.
                OleDbCommand cmd = new OleDbCommand(" Insert Into Main (RadifBimehShodeh, CodeJensiat, Name, Family, DateOfBirth, KindCode, ShomareShenasnameh, CodeMelli, ShomareDaftarcheBim, CodeNesbat,PersonelCode, RadifBimehShodehAsli,EmploymentDate, FatherName, FirstInsuranceId,SubordinateCode,RecordStatus,MaritalStatus,BANK_ID,ACCOUNT_CODE,TEL_NUM,MOBILE_NUM,ActiveFlag,ImportFlag,Janbazi_Percent,List_No,IBAN_NUM,ExpDate) values  (@RadifBimehShodeh, @CodeJensiat, @Name, @Family, @DateOfBirth, @KindCode, @ShomareShenasnameh, @CodeMelli, @ShomareDaftarcheBim, @CodeNesbat, @Personel_Cod, @RadifBimehShodehAsli ,@Empl_dat, @Father_nam,@Insrnc_Id,@SubordinateCod,@Status,@Marital_Cod,@BANK_ID,@ACCOUNT_CODE,@TEL_NUM,@MOBILE_NUM,@ActiveFlag,@ImportFlag,@Janbazi_Percent,@List_No,@IBAN_NUM,@ExpDate)", myAccess.oledbconn);

                cmd.Parameters.AddWithValue("@RadifBimehShodeh", Helper.cleanNumber(myFeilds.RadifBimehShodeh_Num));
                cmd.Parameters.AddWithValue("@CodeJensiat", Helper.cleanNumber(myFeilds.CodeJensiat_FK));
                cmd.Parameters.AddWithValue("@Name", Helper.cleanString(myFeilds.FName));
                cmd.Parameters.AddWithValue("@Family", Helper.cleanString(myFeilds.LName));
                cmd.Parameters.AddWithValue("@DateOfBirth", myFeilds.BirthDat.Replace("/", ""));
                cmd.Parameters.AddWithValue("@KindCode", myFeilds.KindCode_FK);
                cmd.Parameters.AddWithValue("@ShomareShenasnameh", Helper.cleanNumber(myFeilds.Id_Num));
                cmd.Parameters.AddWithValue("@CodeMelli", Helper.cleanNumber(myFeilds.Meli_Cod));
                cmd.Parameters.AddWithValue("@ShomareDaftarcheBim", Helper.cleanNumber(myFeilds.INbook_Num));
                cmd.Parameters.AddWithValue("@CodeNesbat", myFeilds.CodeNesbat_FK);
                cmd.Parameters.AddWithValue("@Personel_Cod", Helper.cleanNumber(myFeilds.PersonnelCode));
                cmd.Parameters.AddWithValue("@RadifBimehShodehAsli", Helper.cleanNumber(myFeilds.RadifBimehShodehAsli_Num));
                cmd.Parameters.AddWithValue("@Empl_dat", Helper.cleanNumber(myFeilds.EmplDat));
                cmd.Parameters.AddWithValue("@Father_nam", Helper.cleanString(myFeilds.Father_Fnam));
                cmd.Parameters.AddWithValue("@Insrnc_Id", myFeilds.Insrnc_IdFk);
                cmd.Parameters.AddWithValue("@SubordinateCod", Helper.cleanNumber(myFeilds.SubordinateCod_FK));
                cmd.Parameters.AddWithValue("@Status", myFeilds.Status_Typ);
                // Marital_Cod, Bank_Type_ID and ImportFlag are ints, so they are turned into
                // strings to go through the same cleanNumber step as the text fields.
                cmd.Parameters.AddWithValue("@Marital_Cod", Helper.cleanNumber(myFeilds.Marital_Cod.ToString()));

                cmd.Parameters.AddWithValue("@BANK_ID", Helper.cleanNumber(myFeilds.Bank_Type_ID.ToString()));
                cmd.Parameters.AddWithValue("@ACCOUNT_CODE", Helper.cleanNumber(myFeilds.Bank_Account_Number));
                cmd.Parameters.AddWithValue("@TEL_NUM", Helper.cleanNumber(myFeilds.Tell_Number));
                cmd.Parameters.AddWithValue("@MOBILE_NUM", Helper.cleanNumber(myFeilds.Mob_Number));
                cmd.Parameters.AddWithValue("@ActiveFlag", Helper.cleanNumber(myFeilds.ActiveFlag));
                cmd.Parameters.AddWithValue("@ImportFlag", Helper.cleanNumber(myFeilds.ImportFlag.ToString()));
                cmd.Parameters.AddWithValue("@Janbazi_Percent", myFeilds.Janbazi_Percent);
                cmd.Parameters.AddWithValue("@List_No", myFeilds.List_No);
                cmd.Parameters.AddWithValue("@IBAN_Num", myFeilds.IBAN_NUM);
                // Unlike the first overload, the expiry date has its slashes removed, so
                // "2025/01/31" is stored as "20250131".
                cmd.Parameters.AddWithValue("@ExpDate", myFeilds.ExpDate.Replace("/",""));
                
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception)
            {
                ErrorCount++;
                return false;
            }
            finally
            {
                myAccess.Close();
            }

        }
        //اضافه کردن به جدول کودکان
        public bool InsertChild(MainFeilds myFeilds, ref int ErrorCount)
        {
            // Inserts a family-member row with a smaller column set: employment date, bank, phone,
            // disability percentage and IBAN are not written and take whatever the table gives
            // unlisted columns. Failures add to ErrorCount and return false.
            try
            {
                //اضافه کردن به جدول بیمه شدگان جدید
                myAccess.Open();
                // The placeholders are bound by order. The later parameter names (@RecordStatus,
                // @MaritalStatus) differ from the placeholder text, and that only works because
                // names are not used for binding, so the order of the AddWithValue calls is what
                // matters.
                OleDbCommand cmd = new OleDbCommand(" Insert Into Main (RadifBimehShodeh, CodeJensiat, Name, Family, DateOfBirth,KindCode,  ShomareShenasnameh, CodeMelli, ShomareDaftarcheBim, CodeNesbat,PersonelCode, RadifBimehShodehAsli, FatherName, FirstInsuranceId,SubordinateCode,RecordStatus,MaritalStatus,ActiveFlag,ImportFlag,List_No,ExpDate) values  (@RadifBimehShodeh, @CodeJensiat, @Name, @Family, @DateOfBirth,@KindCode, @ShomareShenasnameh, @CodeMelli, @ShomareDaftarcheBim, @CodeNesbat, @PersonelCode, @RadifBimehShodehAsli , @FatherName,@FirstInsuranceId,@SubordinateCod,@Status,@MaritalStatus,@ActiveFlag,@ImportFlag,@List_No,@ExpDate)", myAccess.oledbconn);

                cmd.Parameters.AddWithValue("@RadifBimehShodeh", Helper.cleanNumber(myFeilds.RadifBimehShodeh_Num));
                cmd.Parameters.AddWithValue("@CodeJensiat", myFeilds.CodeJensiat_FK);
                cmd.Parameters.AddWithValue("@Name", myFeilds.FName);
                cmd.Parameters.AddWithValue("@Family", myFeilds.LName);
                cmd.Parameters.AddWithValue("@DateOfBirth", myFeilds.BirthDat.Replace("/", ""));
                cmd.Parameters.AddWithValue("@KindCode", myFeilds.KindCode_FK);
                cmd.Parameters.AddWithValue("@ShomareShenasnameh", Helper.cleanNumber(myFeilds.Id_Num));
                cmd.Parameters.AddWithValue("@CodeMelli", Helper.cleanNumber(myFeilds.Meli_Cod));
                cmd.Parameters.AddWithValue("@ShomareDaftarcheBim", myFeilds.INbook_Num);
                cmd.Parameters.AddWithValue("@CodeNesbat", myFeilds.CodeNesbat_FK);
                cmd.Parameters.AddWithValue("@PersonelCode", Helper.cleanNumber(myFeilds.PersonnelCode));
                cmd.Parameters.AddWithValue("@RadifBimehShodehAsli", Helper.cleanNumber(myFeilds.RadifBimehShodehAsli_Num));
                cmd.Parameters.AddWithValue("@FatherName", myFeilds.Father_Fnam);
                cmd.Parameters.AddWithValue("@FirstInsuranceId", myFeilds.Insrnc_IdFk);
                cmd.Parameters.AddWithValue("@SubordinateCod", myFeilds.SubordinateCod_FK);
                cmd.Parameters.AddWithValue("@RecordStatus", myFeilds.Status_Typ);
                cmd.Parameters.AddWithValue("@MaritalStatus", myFeilds.Marital_Cod);
                cmd.Parameters.AddWithValue("@ActiveFlag", myFeilds.ActiveFlag);
                cmd.Parameters.AddWithValue("@ImportFlag", myFeilds.ImportFlag);
                
                cmd.Parameters.AddWithValue("@List_No", myFeilds.List_No);
                cmd.Parameters.AddWithValue("@ExpDate", myFeilds.ExpDate);

                cmd.ExecuteNonQuery();
                // Close is called here and again in finally, so the wrapper's Close must tolerate
                // being called on a connection that is already closed.
                myAccess.Close();
                return true;
            }
            catch (Exception)
            {
                ErrorCount++;
                return false;
            }
            finally
            {
                myAccess.Close();
            }

        }

        //ویرایش اطلاعات فردی بر اساس کد ملی
        public void UpdateMain(MainFeilds myFeilds, string P_NationalCode)
        {
            // Overwrites every listed column of all rows whose CodeMelli equals P_NationalCode; a
            // null key becomes "" and matches only rows with an empty national code.
            // RadifBimehShodeh and List_No are not touched. Exceptions propagate, and in that case
            // Close is not reached.
            myAccess.Open();
            // The WHERE value is the last parameter, so @P_NationalCode must stay the last
            // AddWithValue, after the SET values.
            OleDbCommand cmd = new OleDbCommand(" update  Main set CodeJensiat=@CodeJensiat, Name=@Name, Family=@Family, DateOfBirth=@DateOfBirth, KindCode=@KindCode, ShomareShenasnameh=@ShomareShenasnameh, CodeMelli=@CodeMelli, ShomareDaftarcheBim=@ShomareDaftarcheBim, CodeNesbat=@CodeNesbat,PersonelCode=@Personel_Cod, RadifBimehShodehAsli=@RadifBimehShodehAsli, EmploymentDate=@Empl_dat, FatherName=@Father_nam, FirstInsuranceId=@Insrnc_Id,SubordinateCode=@SubordinateCod,RecordStatus=@status,MaritalStatus=@Marital_Cod,Bank_ID=@Bank_ID,ACCOUNT_CODE=@ACCOUNT_CODE,TEL_NUM=@TEL_NUM,MOBILE_NUM=@MOBILE_NUM,ActiveFlag=@ActiveFlag,ImportFlag=@ImportFlag,Janbazi_Percent=@Janbazi_Percent, IBAN_NUM=@IBAN_NUM,ExpDate=@ExpDate where CodeMelli=@P_NationalCode", myAccess.oledbconn);

            cmd.Parameters.AddWithValue("@CodeJensiat", myFeilds.CodeJensiat_FK);
            cmd.Parameters.AddWithValue("@Name", myFeilds.FName);
            cmd.Parameters.AddWithValue("@Family", myFeilds.LName);
            cmd.Parameters.AddWithValue("@DateOfBirth", myFeilds.BirthDat.Replace("/", ""));
            cmd.Parameters.AddWithValue("@KindCode", myFeilds.KindCode_FK);
            cmd.Parameters.AddWithValue("@ShomareShenasnameh", myFeilds.Id_Num);
            cmd.Parameters.AddWithValue("@CodeMelli", myFeilds.Meli_Cod);
            cmd.Parameters.AddWithValue("@ShomareDaftarcheBim", myFeilds.INbook_Num);
            cmd.Parameters.AddWithValue("@CodeNesbat", myFeilds.CodeNesbat_FK);
            cmd.Parameters.AddWithValue("@Personel_Cod", myFeilds.PersonnelCode);
            cmd.Parameters.AddWithValue("@RadifBimehShodehAsli", myFeilds.RadifBimehShodehAsli_Num);
            cmd.Parameters.AddWithValue("@Empl_dat", myFeilds.EmplDat);
            cmd.Parameters.AddWithValue("@Father_nam", myFeilds.Father_Fnam);
            cmd.Parameters.AddWithValue("@Insrnc_Id", myFeilds.Insrnc_IdFk);
            cmd.Parameters.AddWithValue("@SubordinateCod", myFeilds.SubordinateCod_FK);
            cmd.Parameters.AddWithValue("@status", myFeilds.Status_Typ);
            cmd.Parameters.AddWithValue("@Marital_Cod", myFeilds.Marital_Cod);
            cmd.Parameters.AddWithValue("@Bank_ID", myFeilds.Bank_Type_ID);
            cmd.Parameters.AddWithValue("@ACCOUNT_CODE", myFeilds.Bank_Account_Number);
            cmd.Parameters.AddWithValue("@TEL_NUM", myFeilds.Tell_Number);
            cmd.Parameters.AddWithValue("@MOBILE_NUM", myFeilds.Mob_Number);
            cmd.Parameters.AddWithValue("@ActiveFlag", myFeilds.ActiveFlag);
            cmd.Parameters.AddWithValue("@ImportFlag", myFeilds.ImportFlag);
            cmd.Parameters.AddWithValue("@Janbazi_Percent", myFeilds.Janbazi_Percent);
            cmd.Parameters.AddWithValue("@IBAN_Num", myFeilds.IBAN_NUM);
            cmd.Parameters.AddWithValue("@ExpDate", myFeilds.ExpDate);
            cmd.Parameters.AddWithValue("@P_NationalCode", P_NationalCode ?? "");

            cmd.ExecuteNonQuery();
            myAccess.Close();
        }
        //بروز رسانی وضعیت بیمه شدگان سند خام بر اساس شماره بیمه شده
        public void UpdateRecordStatus(string RadifBimehShodeh, int Status)
        {
            // Sets RecordStatus to the given int on every row with this RadifBimehShodeh; a null
            // number is bound as "".
            myAccess.Open();
            OleDbCommand cmd = new OleDbCommand(" update  Main set RecordStatus=@status where RadifBimehShodeh=@RadifBimehShodeh", myAccess.oledbconn);

            cmd.Parameters.AddWithValue("@status", Status);
            cmd.Parameters.AddWithValue("@RadifBimehShodeh", RadifBimehShodeh ?? "");

            cmd.ExecuteNonQuery();
            myAccess.Close();
        }
        //بروز رسانی رادیف های زیر مجموعه اگر شماره کارفرما تغییر کند 
        public bool UpdateAllRadifBimeShode(MainFeilds myFeilds, string P_Personel_Cod)
        {
            // Writes myFeilds.RadifBimehShodehAsli_Num onto the row whose RadifBimehShodeh matches
            // and onto every row with the given PersonelCode, so one call can move a head and its
            // members together. Returns false on any exception; nulls are bound as "".
            try
            {
                myAccess.Open();
                OleDbCommand cmd = new OleDbCommand("Update Main Set RadifBimehShodehAsli=@RadifBimehShodehAsli where RadifBimehShodeh=@RadifBimehShodeh OR PersonelCode=@PersonelCode", myAccess.oledbconn);
                cmd.Parameters.AddWithValue("@RadifBimehShodehAsli", myFeilds.RadifBimehShodehAsli_Num ?? "");
                cmd.Parameters.AddWithValue("@RadifBimehShodeh", myFeilds.RadifBimehShodeh_Num ?? "");
                cmd.Parameters.AddWithValue("@PersonelCode", P_Personel_Cod ?? "");

                cmd.ExecuteNonQuery();
                myAccess.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }
        //ویرایش اطلاعات بر اساس کد ملی قبلی
        public void UpdateMainWithNational(MainFeilds myFeilds, string P_Old_NationalCod)
        {
            // Finds rows by the old national code so that CodeMelli itself can be changed in the
            // same statement, along with RadifBimehShodeh. ActiveFlag and List_No are not in the
            // SET list and keep their stored values.
            myAccess.Open();
            OleDbCommand cmd = new OleDbCommand("update  Main set RadifBimehShodeh=@RadifBimehShodeh,CodeJensiat=@CodeJensiat, Name=@Name, Family=@Family, DateOfBirth=@DateOfBirth, KindCode=@KindCode, ShomareShenasnameh=@ShomareShenasnameh, CodeMelli=@CodeMelli, ShomareDaftarcheBim=@ShomareDaftarcheBim, CodeNesbat=@CodeNesbat,PersonelCode=@Personel_Cod, RadifBimehShodehAsli=@RadifBimehShodehAsli, EmploymentDate=@Empl_dat, FatherName=@Father_nam, FirstInsuranceId=@Insrnc_Id,SubordinateCode=@SubordinateCod,RecordStatus=@status,MaritalStatus=@Marital_Cod,Bank_ID=@Bank_ID,ACCOUNT_CODE=@ACCOUNT_CODE,TEL_NUM=@TEL_NUM,MOBILE_NUM=@MOBILE_NUM,ImportFlag=@ImportFlag,Janbazi_Percent=@Janbazi_Percent, IBAN_NUM=@IBAN_NUM,ExpDate=@ExpDate where CodeMelli=@P_Old_NationalCod", myAccess.oledbconn);
            cmd.Parameters.AddWithValue("@RadifBimehShodeh", myFeilds.RadifBimehShodeh_Num);
            cmd.Parameters.AddWithValue("@CodeJensiat", myFeilds.CodeJensiat_FK);
            cmd.Parameters.AddWithValue("@Name", myFeilds.FName);
            cmd.Parameters.AddWithValue("@Family", myFeilds.LName);
            cmd.Parameters.AddWithValue("@DateOfBirth", myFeilds.BirthDat.Replace("/", ""));
            cmd.Parameters.AddWithValue("@KindCode", myFeilds.KindCode_FK);
            cmd.Parameters.AddWithValue("@ShomareShenasnameh", myFeilds.Id_Num);
            cmd.Parameters.AddWithValue("@CodeMelli", myFeilds.Meli_Cod);
            cmd.Parameters.AddWithValue("@ShomareDaftarcheBim", myFeilds.INbook_Num);
            cmd.Parameters.AddWithValue("@CodeNesbat", myFeilds.CodeNesbat_FK);
            cmd.Parameters.AddWithValue("@Personel_Cod", myFeilds.PersonnelCode);
            cmd.Parameters.AddWithValue("@RadifBimehShodehAsli", myFeilds.RadifBimehShodehAsli_Num);
            cmd.Parameters.AddWithValue("@Empl_dat", myFeilds.EmplDat);
            cmd.Parameters.AddWithValue("@Father_nam", myFeilds.Father_Fnam);
            cmd.Parameters.AddWithValue("@Insrnc_Id", myFeilds.Insrnc_IdFk);
            cmd.Parameters.AddWithValue("@SubordinateCod", myFeilds.SubordinateCod_FK);
            cmd.Parameters.AddWithValue("@status", myFeilds.Status_Typ);
            cmd.Parameters.AddWithValue("@Marital_Cod", myFeilds.Marital_Cod);
            cmd.Parameters.AddWithValue("@Bank_ID", myFeilds.Bank_Type_ID);
            cmd.Parameters.AddWithValue("@ACCOUNT_CODE", myFeilds.Bank_Account_Number);
            cmd.Parameters.AddWithValue("@TEL_NUM", myFeilds.Tell_Number);
            cmd.Parameters.AddWithValue("@MOBILE_NUM", myFeilds.Mob_Number);
            cmd.Parameters.AddWithValue("@ImportFlag", myFeilds.ImportFlag);
            cmd.Parameters.AddWithValue("@Janbazi_Percent", myFeilds.Janbazi_Percent);
            cmd.Parameters.AddWithValue("@IBAN_Num", myFeilds.IBAN_NUM);
            cmd.Parameters.AddWithValue("@ExpDate", myFeilds.ExpDate);
            // The old national code is bound last because its placeholder is the last one in the
            // statement; the @IBAN_Num name differs in case from the placeholder, which is
            // harmless under positional binding.
            cmd.Parameters.AddWithValue("@P_Old_NationalCod", P_Old_NationalCod ?? "");

            cmd.ExecuteNonQuery();
            myAccess.Close();
        }

        //---بروز رسانی رادیف های بیمه شدگان زیر مجموعه در صورت تغییر رکوردهای اصلی ------Personel_Cod_Old
        public void UpdateSubMainRadif(string PersonelCodeGhabli, string PersonelCodeJadid)
        {
            // Moves every member of the head numbered PersonelCodeGhabli under the new number
            // PersonelCodeJadid. It renumbers them in read order as new code plus a two-digit
            // suffix, points them at the new head "new code + 00", and copies that head's
            // PersonelCode onto them. Exceptions propagate to the caller after the connection is
            // closed.
            try
            {
                string kdpersonli = string.Empty;
                myAccess.Open();
                // The first lookup treats PersonelCodeGhabli as the full head row number that
                // members store in RadifBimehShodehAsli.
                OleDbCommand cmd1 = new OleDbCommand("select RadifBimehShodeh from Main where RadifBimehShodehAsli=?", myAccess.oledbconn);
                cmd1.Parameters.Add(new OleDbParameter("RadifBimehShodehAsli", PersonelCodeGhabli ?? ""));
                OleDbDataReader odr = cmd1.ExecuteReader();
                //اگر وجود نداشت این می ارسیم
                if (!odr.HasRows)
                {
                    // Fallback when no member matched: the old code is treated as a bare employer
                    // code and "00" is appended to form the head's row number, so "1234" is
                    // retried as "123400".
                    cmd1 = new OleDbCommand("select RadifBimehShodeh from Main where RadifBimehShodehAsli=?", myAccess.oledbconn);
                    cmd1.Parameters.Add(new OleDbParameter("RadifBimehShodehAsli", PersonelCodeGhabli + "00"));
                    odr = cmd1.ExecuteReader();
                }

                // Reads the personnel code of the head row under the new code, "new code + 00". If
                // that row is missing, ExecuteScalar gives null and ToString throws to the caller,
                // so nothing is renumbered.
                OleDbCommand cmd2 = new OleDbCommand("select PersonelCode from Main where RadifBimehShodeh=?", myAccess.oledbconn);
                cmd2.Parameters.Add(new OleDbParameter("RadifBimehShodeh", PersonelCodeJadid + "00"));
                kdpersonli = cmd2.ExecuteScalar().ToString();

                // The counter starts at 1 because suffix 00 belongs to the head row itself.
                int i = 1;
                while (odr.Read())
                {
                    String radifGhabli = odr[0].ToString();
                    OleDbCommand cmdupdate = new OleDbCommand("update  Main set RadifBimehShodeh=?,RadifBimehShodehAsli=?,PersonelCode=? where RadifBimehShodeh=?", myAccess.oledbconn);


                    // Suffixes below 10 get a leading zero, so for new code "5678" the first three
                    // members become "567801", "567802" and "567803", and the twelfth becomes
                    // "567812". Past 99 the suffix grows to three digits.
                    string radifJadid = PersonelCodeJadid + (i < 10 ? "0" + i.ToString() : i.ToString());//شماره کارفرما + جفت تولید می شوداصلی  شماره بیمه شده
                    cmdupdate.Parameters.Add(new OleDbParameter("RadifBimehShodeh", radifJadid));//خود رادیف شماره بیمه شده
                    cmdupdate.Parameters.Add(new OleDbParameter("RadifBimehShodehAsli", PersonelCodeJadid + "00"));//رادیف بیمه شده اصلی
                    cmdupdate.Parameters.Add(new OleDbParameter("PersonelCode", kdpersonli));//کد پرسنلی
                    // The old row number is bound last to fill the WHERE placeholder, so the
                    // update hits exactly the row just read from the reader.
                    cmdupdate.Parameters.Add(new OleDbParameter("radifGhabli", radifGhabli));

                    cmdupdate.ExecuteNonQuery();
                    i++;

                }
            }
            finally
            {
                myAccess.Close();
            }
        }

        //---بروز رسانی رادیف های بیمه شدگان زیر مجموعه در صورت تغییر رکوردهای اصلی ------Personel_Cod_Old
        public void UpdateSubMainRadif_mtn(string P_Old_NationalCode, string P_New_NationalCode)
        {
            // Renumbers family members when a head's national code changes. Members of "old code +
            // 00" become "new code + NN" with NN counting from 01, and they point at "new code +
            // 00". Here PersonelCode is set to the member's own new row number rather than copied
            // from the head.
            try
            {
                string kdpersonli = string.Empty;
                // Head row numbers in this scheme are the national code followed by "00"; for
                // example 0012345678 gives 001234567800.
                string radifAsli = P_Old_NationalCode + "00";
                string radifJadidAsli = P_New_NationalCode + "00";

                myAccess.Open();
                // Rows with CodeNesbat '01' are excluded, so the head row, which may also carry
                // this RadifBimehShodehAsli, is not renumbered by the loop.
                OleDbCommand cmd = new OleDbCommand("select RadifBimehShodeh from Main where RadifBimehShodehAsli=? and CodeNesbat <> '01'", myAccess.oledbconn);
                cmd.Parameters.Add(new OleDbParameter("RadifBimehShodehAsli", radifAsli));
                OleDbDataReader odr = cmd.ExecuteReader();

                int i = 1;
                while (odr.Read())
                {
                    String radifGhabli = odr[0].ToString();
                    OleDbCommand cmdupdate = new OleDbCommand("update  Main set RadifBimehShodeh=?,RadifBimehShodehAsli=?,PersonelCode=? where RadifBimehShodeh=?", myAccess.oledbconn);
                    // The same two-digit padding as above: i = 3 with new code 0098765432 gives
                    // 009876543203.
                    string radifJadid = P_New_NationalCode + (i < 10 ? "0" + i.ToString() : i.ToString());//شماره کارفرما + جفت تولید می شوداصلی  شماره بیمه شده
                    cmdupdate.Parameters.Add(new OleDbParameter("RadifBimehShodeh", radifJadid));//خود رادیف شماره بیمه شده
                    cmdupdate.Parameters.Add(new OleDbParameter("RadifBimehShodehAsli", radifJadidAsli));//رادیف بیمه شده اصلی
                    // Each member's PersonelCode becomes identical to its new RadifBimehShodeh.
                    cmdupdate.Parameters.Add(new OleDbParameter("PersonelCode", radifJadid));//کد پرسنلی
                    cmdupdate.Parameters.Add(new OleDbParameter("radifGhabli", radifGhabli));

                    cmdupdate.ExecuteNonQuery();
                    i++;

                }
            }
            finally
            {
                myAccess.Close();
            }
        }

        //تایید وضعیت همه بیمه شدگان
        public void SubmitAllSubMain()
        {
            // Sets RecordStatus to 1 on every row of Main, heads and members alike, with no
            // filter.
            myAccess.Open();
            OleDbCommand cmd = new OleDbCommand(" update  Main set RecordStatus=1", myAccess.oledbconn);
            cmd.ExecuteNonQuery();
            myAccess.Close();
        }
        //بروز رسانی اطلاعات بیمه شدگان زیرمجموعه بر اساس رادیف بیمه شدگان
        public void UpdateSubMain_mtn(MainFeilds myFeilds, string RadifBimeShode)
        {
            // Updates the single row whose RadifBimehShodeh equals RadifBimeShode. It maps some
            // kind codes first, and it changes the caller's myFeilds.KindCode_FK in place. Row
            // numbers, bank data, flags and List_No are left as stored.
            myAccess.Open();
            OleDbCommand cmd = new OleDbCommand(" update  Main set CodeJensiat=@CodeJensiat, Name=@Name, Family=@Family, DateOfBirth=@DateOfBirth, KindCode=@KindCode, ShomareShenasnameh=@ShomareShenasnameh, CodeMelli=@CodeMelli, ShomareDaftarcheBim=@ShomareDaftarcheBim, CodeNesbat=@CodeNesbat,PersonelCode=@Personel_Cod,EmploymentDate=@Empl_dat, FatherName=@Father_nam, FirstInsuranceId=@Insrnc_Id,SubordinateCode=@SubordinateCod,RecordStatus=@status,MaritalStatus=@Marital_Cod, ExpDate=@ExpDate where  RadifBimehShodeh=@RadifBimeShode", myAccess.oledbconn);

            cmd.Parameters.AddWithValue("@CodeJensiat", myFeilds.CodeJensiat_FK);
            cmd.Parameters.AddWithValue("@Name", myFeilds.FName);
            cmd.Parameters.AddWithValue("@Family", myFeilds.LName);
            cmd.Parameters.AddWithValue("@DateOfBirth", myFeilds.BirthDat.Replace("/", ""));
            // The mapping runs in sequence: "0" becomes "00", "10" becomes "11", and "09" becomes
            // "03". Every other value is stored unchanged; for example "05" stays "05".
            if (myFeilds.KindCode_FK == "0")
                myFeilds.KindCode_FK = "00";
            if (myFeilds.KindCode_FK == "10")
                myFeilds.KindCode_FK = "11";
            else if (myFeilds.KindCode_FK == "09")
                myFeilds.KindCode_FK = "03";

            cmd.Parameters.AddWithValue("@KindCode", myFeilds.KindCode_FK);
            cmd.Parameters.AddWithValue("@ShomareShenasnameh", myFeilds.Id_Num);
            cmd.Parameters.AddWithValue("@CodeMelli", myFeilds.Meli_Cod);
            cmd.Parameters.AddWithValue("@ShomareDaftarcheBim", myFeilds.INbook_Num);
            cmd.Parameters.AddWithValue("@CodeNesbat", myFeilds.CodeNesbat_FK);
            cmd.Parameters.AddWithValue("@Personel_Cod", myFeilds.PersonnelCode);
            cmd.Parameters.AddWithValue("@Empl_dat", myFeilds.EmplDat);
            cmd.Parameters.AddWithValue("@Father_nam", myFeilds.Father_Fnam);
            cmd.Parameters.AddWithValue("@Insrnc_Id", myFeilds.Insrnc_IdFk);
            cmd.Parameters.AddWithValue("@SubordinateCod", myFeilds.SubordinateCod_FK);
            cmd.Parameters.AddWithValue("@status", myFeilds.Status_Typ);
            cmd.Parameters.AddWithValue("@Marital_Cod", myFeilds.Marital_Cod);
            // The expiry date loses its slashes here, so "2024/12/31" is stored as "20241231".
            cmd.Parameters.AddWithValue("@ExpDate", myFeilds.ExpDate.Replace("/", ""));
            cmd.Parameters.AddWithValue("@RadifBimeShode", RadifBimeShode ?? "");

            cmd.ExecuteNonQuery();
            myAccess.Close();
        }

        //حذف اطلاعات بر اساس رادیف بیمه شده
        public void Delete(string RadifBimehShodeh)
        {
            // Deletes the row with this number and every row whose RadifBimehShodehAsli equals it,
            // so passing a head's number removes the whole family.
            myAccess.Open();
            // Both placeholders take the same value; two parameters are still added because OleDb
            // fills each ? from its own parameter in order.
            OleDbCommand cmd = new OleDbCommand(" DELETE from  Main WHERE RadifBimehShodehAsli=?  or RadifBimehShodeh=?", myAccess.oledbconn);
            cmd.Parameters.Add(new OleDbParameter("RadifBimehShodehAsli", RadifBimehShodeh ?? ""));
            cmd.Parameters.Add(new OleDbParameter("RadifBimehShodeh", RadifBimehShodeh ?? ""));
            
            cmd.ExecuteNonQuery();
            myAccess.Close();
        }

        /// <summary>
        /// Empties the Main table completely; there is no filter and no confirmation step.
        /// </summary>
        public void DeleteAll()
        {
            myAccess.Open();
            OleDbCommand cmd = new OleDbCommand(" DELETE from  Main ", myAccess.oledbconn);
            cmd.ExecuteNonQuery();
            myAccess.Close();
        }

        //پر کردن اطلاعات برای ویرایش
        public void GetOnce(string personel_cod, MainFeilds myFeilds)
        {
            // Fills myFeilds from the first row whose PersonelCode matches; if no row matches,
            // myFeilds is left untouched. A null personel_cod throws before any query, because
            // ToString is called on it first.
            DataTable dt = new DataTable();

            // The code is embedded as a quoted literal, so EscapeSql is needed for codes that
            // contain a quote.
            String strSQL = "select * from Main where PersonelCode='" + EscapeSql(personel_cod.ToString()) + "'";
            myAccess.Open();
            dt = myAccess.Select(strSQL);
            myAccess.Close();
            if (dt.Rows.Count > 0)
            {
                myFeilds.RadifBimehShodeh_Num = dt.Rows[0]["RadifBimehShodeh"].ToString();
                myFeilds.CodeJensiat_FK = dt.Rows[0]["CodeJensiat"].ToString();
                myFeilds.FName = dt.Rows[0]["Name"].ToString();
                myFeilds.LName = dt.Rows[0]["Family"].ToString();
                // Dates come back in their stored form, for example "19900512" without slashes,
                // since the insert and update methods strip them.
                myFeilds.BirthDat = dt.Rows[0]["DateOfBirth"].ToString();
                myFeilds.KindCode_FK = dt.Rows[0]["KindCode"].ToString();
                myFeilds.Id_Num = dt.Rows[0]["ShomareShenasnameh"].ToString();
                myFeilds.Meli_Cod = dt.Rows[0]["CodeMelli"].ToString();
                myFeilds.INbook_Num = dt.Rows[0]["ShomareDaftarcheBim"].ToString();
                myFeilds.CodeNesbat_FK = dt.Rows[0]["CodeNesbat"].ToString();
                myFeilds.PersonnelCode = dt.Rows[0]["PersonelCode"].ToString();
                myFeilds.RadifBimehShodehAsli_Num = dt.Rows[0]["RadifBimehShodehAsli"].ToString();
                // EmplDat is overwritten only when the stored date is non-empty, so an empty
                // column keeps whatever value myFeilds already held.
                if (dt.Rows[0]["EmploymentDate"].ToString() != "")
                {
                    myFeilds.EmplDat = dt.Rows[0]["EmploymentDate"].ToString();
                }
                myFeilds.Father_Fnam = dt.Rows[0]["FatherName"].ToString();
                // FirstInsuranceId, MaritalStatus and BANK_ID are parsed with int.Parse, so an
                // empty or non-numeric stored value throws out of this method with some fields
                // already filled.
                myFeilds.Insrnc_IdFk = int.Parse(dt.Rows[0]["FirstInsuranceId"].ToString());
                myFeilds.SubordinateCod_FK = dt.Rows[0]["SubordinateCode"].ToString();
                myFeilds.Status_Typ = dt.Rows[0]["RecordStatus"].ToString();
                myFeilds.Marital_Cod = int.Parse(dt.Rows[0]["MaritalStatus"].ToString());
                myFeilds.Bank_Type_ID = int.Parse(dt.Rows[0]["BANK_ID"].ToString());
                myFeilds.Bank_Account_Number = dt.Rows[0]["ACCOUNT_CODE"].ToString();
                myFeilds.Tell_Number = dt.Rows[0]["TEL_NUM"].ToString();
                myFeilds.Mob_Number = dt.Rows[0]["MOBILE_NUM"].ToString();
                myFeilds.ActiveFlag = dt.Rows[0]["ActiveFlag"].ToString();
                // A parse failure sets the percentage to 0. A parsed value outside 0..99, such as
                // 150, is ignored by the property setter and leaves the previous value in place.
                try
                {
                    if (!string.IsNullOrEmpty(dt.Rows[0]["Janbazi_Percent"].ToString()))
                        myFeilds.Janbazi_Percent = int.Parse(dt.Rows[0]["Janbazi_Percent"].ToString());
                }
                catch
                {
                    myFeilds.Janbazi_Percent = 0;
                }
                myFeilds.IBAN_NUM = dt.Rows[0]["IBAN_NUM"].ToString();
                myFeilds.ExpDate = dt.Rows[0]["ExpDate"].ToString();
                
            }
        }

        //بدست آوردن بیمه شده بر اساس رادیف بیمه شده یا کد پرسنلی
        public DataTable GetParent(string personel_cod)
        {
            // Returns every row whose PersonelCode or RadifBimehShodeh equals the given value, or
            // null rather than an empty table when nothing matches, so callers must check for
            // null.
            DataTable dt = new DataTable();

            // One input is tested against two columns, so a personnel code that happens to equal
            // some row number also returns that row.
            String strSQL = "select * from Main where PersonelCode='" + EscapeSql(personel_cod.ToString()) + "' or RadifBimehShodeh='" + EscapeSql(personel_cod.ToString()) + "'";
            myAccess.Open();
            dt = myAccess.Select(strSQL);
            myAccess.Close();
            if (dt.Rows.Count > 0)
            {
                return dt;
            }
            else return null;
        }

        //بدست آوردن کارمندان اصلی
        public DataTable GetAll_Main()
        {
            // Returns all head rows, meaning CodeNesbat '01'; the result is an empty table, not
            // null, when there are none.
            DataTable dt = new DataTable();
            String strSQL = "select * from Main where CodeNesbat='01'";
            myAccess.Open();
            dt = myAccess.Select(strSQL);
            myAccess.Close();
            return dt;
        }

        //بدست آوردن بیمه شدگان زیرمجموعه
        public DataTable GetAll_SubMain(string RadifBimehShodehAsli)
        {
            // Returns the members of one head: rows that point at the given number but are not
            // that number themselves, sorted by row number as text.
            DataTable dt = new DataTable();
            // The second condition keeps out a head row that stores its own number in
            // RadifBimehShodehAsli.
            String strSQL = "select * from Main where RadifBimehShodehAsli='" + EscapeSql(RadifBimehShodehAsli) + "' and RadifBimehShodeh<>'" + EscapeSql(RadifBimehShodehAsli) + "'  Order by RadifBimehShodeh";
            myAccess.Open();
            dt = myAccess.Select(strSQL);
            myAccess.Close();
            return dt;
        }

        //همه اطلاعات
        public DataTable GetAll()
        {

            // Returns every row of Main with all columns.
            DataTable dt = new DataTable();
            String strSQL = "select * from Main ";
            myAccess.Open();
            dt = myAccess.Select(strSQL);
            myAccess.Close();
            return dt;
        }

        /// <summary>
        /// Same effect as UpdateRecordStatus, but the status is bound as a string; a null status or
        /// number is bound as "".
        /// </summary>
        public void UpdateStatuse(string RadifBimehShodeh, string Statuse)
        {
            myAccess.Open();
            OleDbCommand cmd = new OleDbCommand(" update Main set RecordStatus=?  WHERE RadifBimehShodeh=?", myAccess.oledbconn);
            cmd.Parameters.Add(new OleDbParameter("RecordStatus", Statuse ?? ""));
            cmd.Parameters.Add(new OleDbParameter("RadifBimehShodeh", RadifBimehShodeh ?? ""));
            cmd.ExecuteNonQuery();
            myAccess.Close();
        }

        /// <summary>
        /// Lets a caller force the shared connection closed, for example after a method above threw
        /// between Open and Close.
        /// </summary>
        public void CloseConnectionToDB()
        {
            myAccess.Close();
        }

        /// <summary>
        /// Returns a DataTable of head rows with a fixed column list sorted by PersonelCode. On
        /// failure it returns the Exception object itself, so callers must test the returned type
        /// before using it as a table.
        /// </summary>
        public object GetAllMain()
        {
            try
            {
                DataTable dt = new DataTable();
                String strSQL = "SELECT PersonelCode, Name, Family, FatherName, DateOfBirth, ShomareShenasnameh, CodeMelli, EmploymentDate, CodeJensiat, MaritalStatus, KindCode, FirstInsuranceId, ShomareDaftarcheBim, BANK_ID, ACCOUNT_CODE, TEL_NUM, MOBILE_NUM,IBAN_NUM,ExpDate FROM Main WHERE (CodeNesbat = '01') ORDER BY PersonelCode";
                myAccess.Open();
                dt = myAccess.Select(strSQL);
                myAccess.Close();
                return dt;

            }
            catch (Exception ex)
            {
                return ex;
            }
        }
        /// <summary>
        /// Returns member rows with the head reference and a fixed column list, or the Exception on
        /// failure, in the same way as GetAllMain.
        /// </summary>
        public object GetAllSubMain()
        {
            try
            {
                DataTable dt = new DataTable();
                // IIf substitutes the row's own RadifBimehShodeh when RadifBimehShodehAsli is
                // null. Since AND binds tighter than OR and '02' <> '01' is always true, the
                // filter keeps every row whose CodeNesbat is not '01'.
                String strSQL = "SELECT IIf(ISNULL([Main.RadifBimehShodehAsli]), Main.RadifBimehShodeh, Main.RadifBimehShodehAsli) AS RadifBimeShodeAsli, Main.CodeNesbat, Main.Name, Main.Family, Main.FatherName, Main.DateOfBirth, Main.ShomareShenasnameh, Main.CodeMelli, Main.SubordinateCode, Main.MaritalStatus, Main.FirstInsuranceId, Main.ShomareDaftarcheBim, Main.ExpDate FROM Main WHERE (Main.CodeNesbat = '02') OR (Main.CodeNesbat <> '01') AND ('02' <> '01') ORDER BY Main.RadifBimehShodeh";
                myAccess.Open();
                dt = myAccess.Select(strSQL);
                myAccess.Close();
                return dt;

            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        /// <summary>
        /// Returns the highest List_No in Main. An empty table gives a DBNull result whose ToString
        /// is "", so int.Parse throws and 1 is returned; any other failure also returns 1.
        /// </summary>
        public int GetLastList()
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand("Select Max(List_No) from Main", myAccess.oledbconn);
                myAccess.Open();
                int Last_List_No = int.Parse(cmd.ExecuteScalar().ToString());
                myAccess.Close();
                return Last_List_No;
            }
            catch (Exception)
            {
                return 1;
            }
        }
        /// <summary>
        /// Counts rows in the given list; any failure returns 0, so 0 does not by itself mean the
        /// list is empty.
        /// </summary>
        public int CountPersonByList(int Last_List_No)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand("Select Count(*) from Main where List_No=@List_No", myAccess.oledbconn);

                myAccess.Open();
                cmd.Parameters.AddWithValue("@List_No", Last_List_No);
                int countPerson = int.Parse(cmd.ExecuteScalar().ToString());
                myAccess.Close();
                return countPerson;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the largest CodeMelli above '9900000000'. The comparison is on text, so it holds
        /// only for codes of the same length. When none exists, the scalar is DBNull and the parse
        /// fails, so 9900000000 is returned; a caller adding 1 then gets 9900000001.
        /// </summary>
        public long GetLastNCode()
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand("SELECT max(codemelli) from main where codemelli>'9900000000'"
                    , myAccess.oledbconn);
                
                myAccess.Open();
                long Last_NationalCode = long.Parse(cmd.ExecuteScalar().ToString());
                myAccess.Close();
                return Last_NationalCode;
            }
            catch (Exception)
            {
                return 9900000000;
            }
        }

        /// <summary>
        /// Leaves only head rows in the table, with nothing else filtered.
        /// </summary>
        public void DeleteAllFamily()
        {
            myAccess.Open();
            // Family members are the rows whose CodeNesbat is not '01'. Heads stay.
            OleDbCommand cmd = new OleDbCommand(" DELETE from  Main where CodeNesbat <> '01' ", myAccess.oledbconn);

            cmd.ExecuteNonQuery();
            myAccess.Close();
        }


        /// <summary>
        /// Returns Kind_Cod unchanged if KindList has that COD with FLG_LIST_TYP "0". If there is
        /// no match, ExecuteScalar gives null and the ToString call throws, so the catch returns
        /// "01"; any other failure also gives "01".
        /// </summary>
        public string GetKindCod(string Kind_Cod)
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand("SELECT COD FROM  KindList Where COD=@Kind_Cod and FLG_LIST_TYP=\"0\""
                    , myAccess.oledbconn);


                myAccess.Open();
                cmd.Parameters.AddWithValue("@Kind_Cod", Kind_Cod);
                string kindcode = cmd.ExecuteScalar().ToString();
                myAccess.Close();
                return kindcode;
            }
            catch (Exception)
            {
                myAccess.Close();
                return "01";
            }
        }





        /// <summary>
        /// Carries one Main row between the form code and the commands above. Most properties are
        /// plain pass-throughs, while CodeJensiat_FK and Janbazi_Percent filter what they store.
        /// Defaults: ActiveFlag "1", CodeMelli "0", CodeJensiat "0", List_No 1, ImportFlag 0, and
        /// empty strings for the bank, phone, IBAN and expiry fields.
        /// </summary>
        public class MainFeilds
        {
            private string RadifBimehShodeh;
            private string Name;
            private string Family;
            private string DateOfBirth;
            private string KindCode;
            private string ShomareShenasnameh;
            private string ShomareDaftarcheBim;
            private string CodeNesbat;
            private string Personel_Cod;
            private string RadifBimehShodehAsli;
            private string Empl_dat;
            private string Father_nam;
            private int Insrnc_Id;
            private string SubordinateCod;
            private string Status;
            private int Marital_Cod_Fk;
            private int _Bank_Type_ID;

            /// <summary>
            /// Written to the table only by the ImportFlag Insert overload, InsertChild, UpdateMain
            /// and UpdateMainWithNational.
            /// </summary>
            private int importFlag = 0;
            public int ImportFlag
            {
                get { return importFlag; }
                set { importFlag = value; }
            }

            /// <summary>
            /// Holds 0 until a value in 0..99 is set.
            /// </summary>
            private int _janbazi_Percent = 0;
            public int Janbazi_Percent
            {
                get { return _janbazi_Percent; }
                // Values outside 0..99 are dropped silently and leave the last accepted value; for
                // example setting 45 then 120 keeps 45.
                set
                {
                    if (value >= 0 && value < 100)
                        _janbazi_Percent = value;
                }
            }

            /// <summary>
            /// New objects are active by default, so an insert that never sets this writes "1".
            /// </summary>
            private string _ActiveFlag = "1";
            public string ActiveFlag
            {
                get { return _ActiveFlag; }
                set { _ActiveFlag = value; }
            }

            private string CodeJensiat = "0";
            public string CodeJensiat_FK
            {
                get { return CodeJensiat; }
                // Normalises the gender code to "1", "2" or "0": "01" becomes "1" and "02" becomes
                // "2" by removing the zero, the Persian words for man and woman map to "1" and
                // "2", and anything else, including null or "3", becomes "0".
                set
                {
                    if (value == "1" || value == "2")
                        CodeJensiat = value;
                    else if (value == "01" || value == "02")
                        CodeJensiat = value.Replace("0", "");
                    else if (value == "مرد")
                        CodeJensiat = "1";
                    else if (value == "زن")
                        CodeJensiat = "2";
                    else
                        CodeJensiat = "0";
                }
            }
            public string RadifBimehShodeh_Num { get { return RadifBimehShodeh; } set { RadifBimehShodeh = value; } }

            public string FName { get { return Name; } set { Name = value; } }
            public string LName { get { return Family; } set { Family = value; } }
            public string BirthDat { get { return DateOfBirth; } set { DateOfBirth = value; } }
            public string KindCode_FK { get { return KindCode; } set { KindCode = value; } }

            public string Id_Num { get { return ShomareShenasnameh; } set { ShomareShenasnameh = value; } }
            /// <summary>
            /// Starts as "0" rather than null, so an unset national code is bound as "0" in the
            /// commands above.
            /// </summary>
            private string CodeMelli = "0";
            public string Meli_Cod
            {
                get { return CodeMelli; }
                set { CodeMelli = value; }
            }
            public string INbook_Num { get { return ShomareDaftarcheBim; } set { ShomareDaftarcheBim = value; } }
            public string CodeNesbat_FK { get { return CodeNesbat; } set { CodeNesbat = value; } }
            public string PersonnelCode { get { return Personel_Cod; } set { Personel_Cod = value; } }
            public string RadifBimehShodehAsli_Num { get { return RadifBimehShodehAsli; } set { RadifBimehShodehAsli = value; } }
            public string EmplDat { get { return Empl_dat; } set { Empl_dat = value; } }
            public string Father_Fnam { get { return Father_nam; } set { Father_nam = value; } }
            public int Insrnc_IdFk { get { return Insrnc_Id; } set { Insrnc_Id = value; } }
            public string SubordinateCod_FK { get { return SubordinateCod; } set { SubordinateCod = value; } }
            public string Status_Typ { get { return Status; } set { Status = value; } }
            public int Marital_Cod { get { return Marital_Cod_Fk; } set { Marital_Cod_Fk = value; } }
            public int Bank_Type_ID { get { return _Bank_Type_ID; } set { _Bank_Type_ID = value; } }
            private string _Bank_Account_Number = "";
            public string Bank_Account_Number { get { return _Bank_Account_Number; } set { _Bank_Account_Number = value; } }
            private string _Tell_Number = "";
            public string Tell_Number { get { return _Tell_Number; } set { _Tell_Number = value; } }
            private string _Mob_Number = "";
            public string Mob_Number { get { return _Mob_Number; } set { _Mob_Number = value; } }
            /// <summary>
            /// Defaults to list 1, the same value GetLastList returns when the table holds no list
            /// numbers.
            /// </summary>
            private int list_No = 1;
            public int List_No { get { return list_No; } set { list_No = value; } }
            private string _IBAN_NUM = "";
            public string IBAN_NUM { get { return _IBAN_NUM; } set { _IBAN_NUM = value; } }
            private string _ExpDate = "";
            public string ExpDate { get { return _ExpDate; } set { _ExpDate = value; } }
        }
    }
}
