/*
 * Validates the fields of personnel and dependent records one value at a time, giving an empty
 * string when a value is accepted and a message otherwise. The constructor loads the message texts
 * from Class_Errors into the ERR_ fields, so every Cntrl method returns text that was fixed when
 * the instance was built. MainControl and MainControlChilds run many of these checks over one
 * MainFeilds object and join the messages of the checks that fail, while CheckSubMain runs them
 * over the dependent rows of one main insured number and writes an error log entry and a status
 * for each row. The Exist_ and uniqueness helpers count or read rows of the Main table through the
 * shared Class_Connect wrapper, and the CntrlCodeMelli variants combine them with the national
 * code checksum. Date checks depend on chk_Pdat and Get_SunToDay sharing one numeric yyyymmdd
 * layout, because a date is compared with today as an integer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;

namespace Bime
{
    /// <summary>
    /// One instance holds one set of loaded messages and one connection wrapper. Most Cntrl methods
    /// return "" for a valid value and a message for a bad one. The database helpers return bool,
    /// and several of them read true as "the value exists" and others as "the value is free", so
    /// check each summary against its return statements.
    /// </summary>
    internal class Class_Control
    {
        /// <summary>
        /// Required length of a national code. is_valid_melli_cod uses it both for the length test
        /// and to size the digit array, so the checksum's use of index 9 depends on this value
        /// being 10.
        /// </summary>
        private const Int32 cod_size = 10;
        private Persia.SunDate SunDta = new Persia.SunDate();
        /// <summary>
        /// Used only by Get_SunToDay to turn today's Gregorian date into the integer that chk_Pdat
        /// compares input dates against.
        /// </summary>
        private class_dateconvert datConvert = new class_dateconvert();
        /// <summary>
        /// Message lookup by code. Besides Set_Err_Num, CntrlNam, CntrlFamily and CntrlFatherNam
        /// call Select again on each failing call to fetch their longer message variants.
        /// </summary>
        Class_Errors ErrorClass = new Class_Errors();
        /// <summary>
        /// One connection wrapper shared by every database method in this class. Each method opens
        /// it before its query and, on its normal path, closes it before returning.
        /// </summary>
        private Class_Connect myAccess = new Class_Connect();
        /// <summary>
        /// This literal is replaced by Set_Err_Num during construction, like the empty starting
        /// values of the other ERR_ fields below.
        /// </summary>
        private string ERR_DAT = "تاریخ استخدام مشکل دارد";
        private string ERR_DAT_CMPR = "";
        private string ERR_MELLI_COD = "";
        private string ERR_MELLI_COD_UNIQ = "";
        private string ERR_NAM = "";
        private string ERR_LAST_NAM = "";
        private string ERR_DAFTARCHE_NUM = "";
        private string ERR_SHENASNAMEH = "";
        private string ERR_NESBAT = "";
        private string ERR_FATHER_NAM = "";
        private string ERR_INSURNC = "";
        private string ERR_MARITAL = "";
        private string ERR_SUBORDINAT = "";
        private string ERR_PERESONEL_COD = "";
        private string ERR_RADIFBIMEH = "";
        private string ERR_RADIFBIMEH_FK = "";
        private string ERR_JENSIAT = "";
        private string ERR_KINDLIST = "";
        private string ERR_DAT_DAY1 = "";//عدد تاریخ از یک الی31
        private string ERR_DAT_DAY2 = "";//30
        private string ERR_DAT_DAY3 = "";//29
        private string ERR_DAT_MON = "";//تاریخ استخدام نادرست
        private string ERR_DAT_CMPR_TODAY = "";//تاریخ استخدام بزرگتر از تاریخ روز
        private string ERR_PERESONEL_COD_UNIQ = "";
        private string ERR_ACCOUNT_CODE = "";
        private string ERR_CARD_NUM = "";
        private string ERR_IBAN = "";
        private string ERR_Tell = "";
        private string ERR_Mob = "";

        private string ERR_IBAN_Empt = "";
        private string ERR_DAT_Zero = "";


        public Class_Control()
        {
            // Every Cntrl method returns these fields, so the messages must be loaded before the
            // first check runs, which is why the call sits in the constructor.
            Set_Err_Num();
        }

        /// <summary>
        /// Checks every dependent row stored under RadifeBimeShodeAsli. Each row's fields go
        /// through the same Cntrl methods that the form checks use. A row with any failure gets one
        /// error log entry and status 2, and a clean row gets status 1. The method returns false if
        /// at least one row failed.
        /// </summary>
        public bool CheckSubMain(string RadifeBimeShodeAsli)
        {
            bool flg = true;
            bool MainFlg = true;
            Class_Main.MainFeilds Fields = new Class_Main.MainFeilds();
            Class_Main Main = new Class_Main();

            // An empty table skips the loop entirely, and the method then returns true.
            DataTable dtSubMain = Main.GetAll_SubMain(RadifeBimeShodeAsli);

            int flagCnt = 0;
            string FlagDat = "";
            // This message is used when a check or a conversion throws rather than returning a
            // message, for example when a column is missing from the table or int.Parse meets
            // non-numeric text.
            string wrongDat = "خطا در نوع مقدار ورودی";
            for (int i = 0; i < dtSubMain.Rows.Count; i++)
            {
                // The row flag and message are reset for each row. Each failing field overwrites
                // FlagDat, so the log entry carries only the message of the last field that failed
                // in that row.
                flg = true;
                FlagDat = "";

                #region تحت تکفل
                //کد جنسیت
                try
                {
                    // For a DBNull cell, ToString gives "", which CntrlCodJensiat rejects. Only
                    // "1" or "2" reaches the field. A column missing from the table throws
                    // ArgumentException, which the catch turns into wrongDat.
                    if (dtSubMain.Rows[i]["CodeJensiat"].ToString() != null && CntrlCodJensiat(dtSubMain.Rows[i]["CodeJensiat"].ToString()) == "")
                    {
                        Fields.CodeJensiat_FK = dtSubMain.Rows[i]["CodeJensiat"].ToString();
                    }
                    else
                    {
                        FlagDat = CntrlCodJensiat(dtSubMain.Rows[i]["CodeJensiat"].ToString());
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }
                try
                {
                    // The same pattern repeats for each field below: the check runs once in the
                    // test, and if it fails it runs a second time to get its message text.
                    if (CntrlNam(dtSubMain.Rows[i]["NAME"].ToString()) == "")
                    {
                        Fields.FName = dtSubMain.Rows[i]["NAME"].ToString();
                    }
                    else
                    {
                        FlagDat = CntrlNam(dtSubMain.Rows[i]["NAME"].ToString());
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }
                //نام خانوادگی
                try
                {
                    if (CntrlFamily(dtSubMain.Rows[i]["family"].ToString()) == "")
                    {
                        Fields.LName = dtSubMain.Rows[i]["family"].ToString();
                    }
                    else
                    {
                        FlagDat = CntrlFamily(dtSubMain.Rows[i]["family"].ToString());
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }
                //تاریخ تولد
                try
                {
                    // Stored dates carry slashes. Removing them turns the yyyy/mm/dd form into the
                    // eight digits CntrlDate expects, while the field keeps the original slashed
                    // text.
                    if (CntrlDate(dtSubMain.Rows[i]["DateOfBirth"].ToString().Replace("/", "")) == "")
                    {
                        Fields.BirthDat = dtSubMain.Rows[i]["DateOfBirth"].ToString();
                    }
                    else
                    {
                        FlagDat = CntrlDate(dtSubMain.Rows[i]["DateOfBirth"].ToString().Replace("/", ""));
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }



                //شماره شناسنامه
                try
                {
                    if (CntrlShomareShenasnameh(dtSubMain.Rows[i]["shomareShenasnameh"].ToString()) == "")
                    {
                        Fields.Id_Num = dtSubMain.Rows[i]["shomareShenasnameh"].ToString();
                    }
                    else
                    {
                        FlagDat = CntrlShomareShenasnameh(dtSubMain.Rows[i]["shomareShenasnameh"].ToString());
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }
                //شماره دفترچه بیمه    
                try
                {
                    if (CntrlShomareDaftarcheBim(dtSubMain.Rows[i]["shomareDaftarcheBim"].ToString()) == "")
                    {
                        Fields.INbook_Num = dtSubMain.Rows[i]["shomareDaftarcheBim"].ToString();
                    }
                    else
                    {
                        FlagDat = CntrlShomareDaftarcheBim(dtSubMain.Rows[i]["shomareDaftarcheBim"].ToString());
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }


                //کدنسبت
                try
                {
                    // CntrlCodeNesbat only rejects null or empty, so any non-empty relation code
                    // passes here.
                    if (dtSubMain.Rows[i]["Codenesbat"].ToString() != null && CntrlCodeNesbat(dtSubMain.Rows[i]["Codenesbat"].ToString()) == "")
                    {
                        Fields.CodeNesbat_FK = dtSubMain.Rows[i]["Codenesbat"].ToString();
                    }
                    else
                    {
                        FlagDat = CntrlCodeNesbat(dtSubMain.Rows[i]["Codenesbat"].ToString());
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }
                // تاریخ ازدواج حذف شد
                Fields.EmplDat = "";

                //نام پدر
                try
                {
                    if (CntrlFatherNam(dtSubMain.Rows[i]["FatherName"].ToString()) == "")
                    {
                        Fields.Father_Fnam = dtSubMain.Rows[i]["FatherName"].ToString();
                    }
                    else
                    {
                        FlagDat = CntrlFatherNam(dtSubMain.Rows[i]["FatherName"].ToString());
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }
                //FirstInsuranceId بیمه  
                try
                {
                    if (dtSubMain.Rows[i]["FirstInsuranceId"].ToString() != null && CntrlInssrnc_Id(dtSubMain.Rows[i]["FirstInsuranceId"].ToString()) == "")
                    {
                        // CntrlInssrnc_Id only rejects "", null and "0", so a non-numeric id
                        // passes that test and then makes int.Parse throw. The catch then records
                        // wrongDat.
                        Fields.Insrnc_IdFk = int.Parse(dtSubMain.Rows[i]["FirstInsuranceId"].ToString());
                    }
                    else
                    {
                        FlagDat = CntrlInssrnc_Id(dtSubMain.Rows[i]["FirstInsuranceId"].ToString());
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }

                //کد ملی   
                try
                {
                    // A DBNull national code becomes "", which fails the length test inside
                    // is_valid_melli_cod. The message here is a fixed literal, not one of the
                    // loaded ERR_ fields.
                    if (is_valid_melli_cod(dtSubMain.Rows[i]["CodeMelli"].ToString()))
                    {
                        Fields.Meli_Cod = dtSubMain.Rows[i]["CodeMelli"].ToString();
                    }
                    else
                    {
                        FlagDat = "کد ملی نادرست است";
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }

                //کد تابعیت
                try
                {
                    if (dtSubMain.Rows[i]["SubordinateCode"].ToString() != null && (CntrlSubordinateCod(dtSubMain.Rows[i]["SubordinateCode"].ToString()) == ""))
                    {
                        Fields.SubordinateCod_FK = dtSubMain.Rows[i]["SubordinateCode"].ToString();
                    }
                    else
                    {
                        FlagDat = CntrlSubordinateCod(dtSubMain.Rows[i]["SubordinateCode"].ToString());
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }



                //کد تاهل
                try
                {
                    // An empty marital status is sent to the else branch on purpose, where
                    // CntrlMaritalCod("") returns ERR_MARITAL. A non-numeric code that passes
                    // CntrlMaritalCod reaches int.Parse, throws, and ends in the catch.
                    if (dtSubMain.Rows[i]["MaritalStatus"].ToString() != null && dtSubMain.Rows[i]["MaritalStatus"].ToString() != "" && (CntrlMaritalCod(dtSubMain.Rows[i]["MaritalStatus"].ToString())) == "")

                    {
                        Fields.Marital_Cod = int.Parse(dtSubMain.Rows[i]["MaritalStatus"].ToString());
                    }
                    else
                    {
                        FlagDat = CntrlMaritalCod(dtSubMain.Rows[i]["MaritalStatus"].ToString());
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }
                #endregion
                //تاریخ پایان حمایت
                try
                {
                    // The expiry date is optional. A masked but blank value such as "____/__/__"
                    // becomes "" once '/' and '_' are removed and is accepted. Any other value
                    // must pass CntrlDate.
                    if (CntrlDate(dtSubMain.Rows[i]["ExpDate"].ToString().Replace("/", "")) == "" || string.IsNullOrEmpty(dtSubMain.Rows[i]["ExpDate"].ToString().Replace("/", "").Replace("_", "")))
                    {
                        Fields.BirthDat = dtSubMain.Rows[i]["ExpDate"].ToString();
                    }
                    else
                    {
                        FlagDat = CntrlDate(dtSubMain.Rows[i]["ExpDate"].ToString().Replace("/", ""));
                        flg = false;
                        flagCnt++;
                    }
                }
                catch
                {
                    FlagDat = wrongDat;
                    flg = false;
                    flagCnt++;
                }

                // On failure, one log record with code "1006" is written. Its description holds
                // the fixed prefix and FlagDat, and it is tied to the row's insured number. Every
                // row therefore ends with status 2 or 1 set through UpdateRecordStatus.
                if (!flg)
                {
                    Class_Errors CntrlErr = new Class_Errors();
                    Class_Errors.ErrorLOgFeilds ErrOBj = new Class_Errors.ErrorLOgFeilds();
                    ErrOBj.ErrCode = "1006";
                    ErrOBj.ErrDes = "تحت تکفل: " + FlagDat;
                    ErrOBj.ErrRadifBimehShodeh = dtSubMain.Rows[i]["RadifBimehShodeh"].ToString();
                    CntrlErr.Insert(ErrOBj);
                    MainFlg = false;
                    Main.UpdateRecordStatus(dtSubMain.Rows[i]["RadifBimehShodeh"].ToString(), 2);
                }
                else
                    Main.UpdateRecordStatus(dtSubMain.Rows[i]["RadifBimehShodeh"].ToString(), 1);

            }
            // This is true only when no row failed. MainFlg is never set back to true inside the
            // loop.
            return MainFlg;

        }
        /// <summary>
        /// Checks one record and returns the failing messages joined together, each preceded by
        /// "\n". For example, a bad first name and a bad phone give "\n" + name message + "\n" +
        /// phone message. An empty result means every check passed. ListType values 1, 2 and 3
        /// relax the book number, employment date, insurance id and national code checks.
        /// </summary>
        public string MainControl(Class_Main.MainFeilds Fields, int ListType)
        {
            // Each check below appends to this string instead of returning early, so the caller
            // sees all failures at once.
            string flg = string.Empty;
            #region پرسنل

            ////کد پرسنلی
            try
            {
                // The null test comes first, so a null personnel code goes straight to the else
                // branch. The catch branch calls the same check again only to get its message
                // text.
                if (Fields.PersonnelCode != null && CntrlPersonel_Cod(Fields.PersonnelCode) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlPersonel_Cod(Fields.PersonnelCode);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlPersonel_Cod(Fields.PersonnelCode);
            }

            //کد جنسیت
            try
            {
                // A null gender code fails here. CntrlCodJensiat accepts only "1" or "2".
                if (Fields.CodeJensiat_FK != null && CntrlCodJensiat(Fields.CodeJensiat_FK) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlCodJensiat(Fields.CodeJensiat_FK);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlCodJensiat(Fields.CodeJensiat_FK);
            }
            try
            {
                if (CntrlNam(Fields.FName) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlNam(Fields.FName);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlNam(Fields.FName);
            }
            //نام خانوادگی
            try
            {
                if (CntrlFamily(Fields.LName) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlFamily(Fields.LName);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlFamily(Fields.LName);
            }

            //نوع لیست
            try
            {
                // Only the main-record check looks at the list kind. Null, "" and "00" are
                // rejected.
                if (Fields.KindCode_FK != null && CntrlKindCode(Fields.KindCode_FK) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlKindCode(Fields.KindCode_FK);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlKindCode(Fields.KindCode_FK);
            }



            //شماره شناسنامه
            try
            {
                if (CntrlShomareShenasnameh(Fields.Id_Num) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlShomareShenasnameh(Fields.Id_Num);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlShomareShenasnameh(Fields.Id_Num);
            }
            //شماره دفترچه بیمه شامل کارگزینی برای تراز قبلی صفر وجود ندارد
            try
            {
                // For ListType 1, 2 or 3 the insurance book number is not required, and any value,
                // including an empty one, is accepted.
                if (CntrlShomareDaftarcheBim(Fields.INbook_Num) == "" || ListType == 1 || ListType == 2 || ListType == 3)
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlShomareDaftarcheBim(Fields.INbook_Num);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlShomareDaftarcheBim(Fields.INbook_Num);
            }


            //تاریخ تولد
            try
            {
                // Birth dates use CntrlBDate, which has its own fixed message for bad format.
                // MainControlChilds uses CntrlDate instead.
                if (CntrlBDate(Fields.BirthDat) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlBDate(Fields.BirthDat);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlBDate(Fields.BirthDat);
            }


            //تاریخ استخدام شامل کارگزینی و تراز قبلی وجود ندارد
            try
            {
                // The employment date is skipped for ListType 1 to 3. For other list types it must
                // be a full eight-digit date that is not in the future.
                if (CntrlDate(Fields.EmplDat) == "" || ListType == 1 || ListType == 2 || ListType == 3)
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlDate(Fields.EmplDat);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlDate(Fields.EmplDat);
            }

            //نام پدر
            try
            {
                if (CntrlFatherNam(Fields.Father_Fnam) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlFatherNam(Fields.Father_Fnam);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlFatherNam(Fields.Father_Fnam);
            }
            //کد بیمه  شامل کارگزینی و تراز قبلی نمی شود
            try
            {
                // The id is converted to text before the check, so a zero id arrives as "0" and is
                // rejected unless ListType is 1 to 3.
                if (CntrlInssrnc_Id(Fields.Insrnc_IdFk.ToString()) == "" || ListType == 1 || ListType == 2 || ListType == 3)
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlInssrnc_Id(Fields.Insrnc_IdFk.ToString());
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlInssrnc_Id(Fields.Insrnc_IdFk.ToString());
            }
            //کد ملی  شامل کارگزینی بدونکدملی و تراز قبلی نمی شود
            try
            {
                // ListType 3 accepts any national code. ListType 2 also accepts any value
                // CntrlShomareShenasnameh accepts, that is, any nonzero number such as "12345".
                // Otherwise the code must pass the checksum. A null code throws inside
                // is_valid_melli_cod and ends in the catch with the same message.
                if (is_valid_melli_cod(Fields.Meli_Cod) || ListType == 3 || (ListType == 2 && CntrlShomareShenasnameh(Fields.Meli_Cod) == ""))
                {
                }
                else
                {
                    flg += "\nکد ملی معتبر نیست";
                }
            }
            catch
            {
                flg += "\nکد ملی معتبر نیست";
            }
            #endregion
            #region بانک
            //حسابانک
            try
            {
                // The account number is checked only when Bank_Type_ID is nonzero. With a bank
                // type of 0, any account value is accepted.
                if (CntrlACCOUNT_CODE(Fields.Bank_Account_Number, Fields.Bank_Type_ID) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlACCOUNT_CODE(Fields.Bank_Account_Number, Fields.Bank_Type_ID);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlACCOUNT_CODE(Fields.Bank_Account_Number, Fields.Bank_Type_ID);
            }

            //Tell
            try
            {
                // An empty phone number is accepted, and a non-empty one must be numeric, nonzero
                // and at least five characters long.
                if (CntrlTell(Fields.Tell_Number) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlTell(Fields.Tell_Number);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlTell(Fields.Tell_Number);
            }
            //mu  mob
            try
            {
                // The mobile number is required. An empty value returns ERR_Mob.
                if (CntrlMobileNum(Fields.Mob_Number) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlMobileNum(Fields.Mob_Number);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlMobileNum(Fields.Mob_Number);
            }

            //IBAN
            try
            {
                // The IBAN is required. Null, "" and a bare "IR" return the empty-IBAN message,
                // while a wrong length or checksum returns the general IBAN message.
                if (Cntrl_Iban(Fields.IBAN_NUM) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + Cntrl_Iban(Fields.IBAN_NUM);
                }
            }
            catch
            {
                flg = flg + "\n" + Cntrl_Iban(Fields.IBAN_NUM);
            }
            #endregion


            return flg;
        }
        /// <summary>
        /// کنترل های تحت تکفل که قبلا اضاف شدند
        /// </summary>
        /// <param name="Fields"></param>
        /// <returns></returns>
        public string MainControlChilds(Class_Main.MainFeilds Fields)
        {
            // Runs the dependent version of the record checks, using the same "\n"-joined result
            // as MainControl. It has no list-type relaxation, so the book number, insurance id and
            // national code are always required. It also checks the birth date with CntrlDate, has
            // no list-kind check and has no bank or contact checks.
            string flg = string.Empty;

            ////کد پرسنلی
            try
            {
                if (Fields.PersonnelCode != null && CntrlPersonel_Cod(Fields.PersonnelCode) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlPersonel_Cod(Fields.PersonnelCode);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlPersonel_Cod(Fields.PersonnelCode);
            }

            //کد جنسیت
            try
            {
                if (Fields.CodeJensiat_FK != null && CntrlCodJensiat(Fields.CodeJensiat_FK) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlCodJensiat(Fields.CodeJensiat_FK);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlCodJensiat(Fields.CodeJensiat_FK);
            }
            try
            {
                if (CntrlNam(Fields.FName) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlNam(Fields.FName);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlNam(Fields.FName);
            }
            //نام خانوادگی
            try
            {
                if (CntrlFamily(Fields.LName) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlFamily(Fields.LName);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlFamily(Fields.LName);
            }



            //شماره شناسنامه
            try
            {
                if (CntrlShomareShenasnameh(Fields.Id_Num) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlShomareShenasnameh(Fields.Id_Num);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlShomareShenasnameh(Fields.Id_Num);
            }
            //شماره دفترچه بیمه    
            try
            {
                if (CntrlShomareDaftarcheBim(Fields.INbook_Num) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlShomareDaftarcheBim(Fields.INbook_Num);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlShomareDaftarcheBim(Fields.INbook_Num);
            }
            //تاریخ تولد
            try
            {
                // Through CntrlDate, an all-zero birth date returns ERR_DAT_Zero here rather than
                // a format message.
                if (CntrlDate(Fields.BirthDat) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlDate(Fields.BirthDat);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlDate(Fields.BirthDat);
            }

            //نام پدر
            try
            {
                if (CntrlFatherNam(Fields.Father_Fnam) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlFatherNam(Fields.Father_Fnam);
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlFatherNam(Fields.Father_Fnam);
            }
            try
            {
                if (CntrlInssrnc_Id(Fields.Insrnc_IdFk.ToString()) == "")
                {
                }
                else
                {
                    flg = flg + "\n" + CntrlInssrnc_Id(Fields.Insrnc_IdFk.ToString());
                }
            }
            catch
            {
                flg = flg + "\n" + CntrlInssrnc_Id(Fields.Insrnc_IdFk.ToString());
            }
            // The national code must pass the checksum here, with no list-type exception. A null
            // value throws and lands in the catch with the same message.
            try
            {
                if (is_valid_melli_cod(Fields.Meli_Cod))
                {
                }
                else
                {
                    flg += "\nکد ملی معتبر نیست";
                }
            }
            catch
            {
                flg += "\nکد ملی معتبر نیست";
            }



            return flg;
        }
        /// <summary>
        /// Validates a contract number of four '/'-separated parts. The first part must be a number
        /// from 1380 to 1400 inclusive, and the second a number from 100 to 999. The third and
        /// fourth parts are not checked. Returns "" when valid.
        /// </summary>
        public string CheckContractNumber(string ContractNumber)
        {


            // A null ContractNumber throws in Split, and non-numeric first or second parts throw
            // in int.Parse. Both go to the catch and return the general message.
            try
            {

                char[] delimiterChars = { '/' };
                string[] contractParts = ContractNumber.Split(delimiterChars);

                // Exactly four parts are required. "a/b/c" or "a/b/c/d/e" both give the format
                // message, which describes the expected layout.
                if (contractParts.Length != 4)
                {
                    return @"فرمت شماره قرارداد مشکل دارد 
                            فرمت صحیح شماره قرارداد به شکل زیر است
                             سریال قرارداد/کد نماینده/کد شعبه سه رقمی/ سال چهاررقمی";
                }
                else
                {
                    // Both bounds are inclusive: 1379 and 1401 fail, while 1380 and 1400 pass.
                    if (int.Parse(contractParts[0]) > 1400 || int.Parse(contractParts[0]) < 1380)
                        return "سال شماره قرارداد را صحیح وارد کنید";
                    // The second part must have three digits' worth of value. For example 99
                    // fails, and both 100 and 999 pass.
                    if (int.Parse(contractParts[1]) > 999 || int.Parse(contractParts[1]) < 100)
                        return "شماره قرارداد صحیح را وارد کنید";
                }
            }
            catch
            {
                return "شماره قرارداد صحیح را وارد کنید";
            }


            // Reached only when all four parts are present and the first two are in range.
            return string.Empty;
        }
        public void Set_Err_Num()
        {
            // All messages are loaded once, when the instance is created. The name checks read
            // their longer variants when needed and leave ERR_NAM, ERR_LAST_NAM and ERR_FATHER_NAM
            // as loaded here.
            ERR_DAT = ErrorClass.Select("001");
            ERR_DAT_CMPR = ErrorClass.Select("0009");
            ERR_MELLI_COD = ErrorClass.Select("002");
            ERR_MELLI_COD_UNIQ = ErrorClass.Select("0008");
            ERR_NAM = ErrorClass.Select("0002");
            ERR_LAST_NAM = ErrorClass.Select("0003");
            ERR_DAFTARCHE_NUM = ErrorClass.Select("004");
            ERR_SHENASNAMEH = ErrorClass.Select("003");
            ERR_NESBAT = ErrorClass.Select("036");
            ERR_FATHER_NAM = ErrorClass.Select("009");
            ERR_INSURNC = ErrorClass.Select("006");
            ERR_MARITAL = ErrorClass.Select("0004");
            ERR_SUBORDINAT = ErrorClass.Select("0007");
            ERR_PERESONEL_COD = ErrorClass.Select("005");
            ERR_JENSIAT = ErrorClass.Select("0006");
            ERR_KINDLIST = ErrorClass.Select("008");
            ERR_DAT_DAY1 = ErrorClass.Select("1000");
            ERR_DAT_DAY2 = ErrorClass.Select("1001");
            ERR_DAT_DAY3 = ErrorClass.Select("1002");
            ERR_DAT_MON = ErrorClass.Select("1003");
            ERR_DAT_CMPR_TODAY = ErrorClass.Select("1004");
            ERR_PERESONEL_COD_UNIQ = ErrorClass.Select("1005");

            ERR_RADIFBIMEH = ErrorClass.Select("1007");
            ERR_RADIFBIMEH_FK = ErrorClass.Select("1008");



            ERR_DAT_Zero = ErrorClass.Select("0011");

            ERR_CARD_NUM = ErrorClass.Select("1010");
            ERR_IBAN = ErrorClass.Select("1011");
            ERR_IBAN_Empt = ErrorClass.Select("1012");

            ERR_ACCOUNT_CODE = ErrorClass.Select("1009");
            // The account message is split on '.' and rebuilt with a newline after each piece. For
            // example, text "a.b" becomes "a\nb\n", so each sentence prints on its own line.
            string[] tempSPlitAcc = ERR_ACCOUNT_CODE.Split('.');
            ERR_ACCOUNT_CODE = string.Empty;
            for (int i = 0; i < tempSPlitAcc.Length; i++)
            {
                ERR_ACCOUNT_CODE = ERR_ACCOUNT_CODE + tempSPlitAcc[i] + "\n";
            }

            // The codes "10010" and "10011" are distinct keys from "1001" and "1011". Each code
            // string is looked up exactly as written.
            ERR_Tell = ErrorClass.Select("10010");

            ERR_Mob = ErrorClass.Select("10011");
        }
        /// <summary>
        /// پاک کردن جدول خطاها
        /// </summary>
        /// <returns></returns>
        public bool ClearLogError()
        {
            // Deletes every row in LogErrors, including the entries CheckSubMain writes. It
            // returns true on success and false on any exception, and it closes the connection on
            // both paths.
            try
            {
                myAccess.Open();
                OleDbCommand mycmd = new OleDbCommand("delete from LogErrors", myAccess.oledbconn);
                mycmd.ExecuteNonQuery();
                myAccess.Close();
                return true;
            }
            catch
            {
                myAccess.Close();
                return false;
            }
        }
        /// <summary>
        /// تاریخ امروز به عدد و خورشیدی  
        /// </summary>
        /// <returns></returns>
        public int Get_SunToDay()
        {
            // chk_Pdat compares an eight-digit input with this value as plain integers, so this
            // value must use the same year, month, day digit layout for the future-date test to
            // work.
            return datConvert.toSunDat(System.DateTime.Today.Date.Year, System.DateTime.Today.Month, System.DateTime.Today.Date.Day);
        }
        /// <summary>
        ///  بررسی عدد بودن
        /// </summary>
        /// <param name="p_code">مقدار مورد نظر</param>
        /// <returns></returns>
        public bool Is_Valid_Num(string p_code)
        {
            // An empty string returns true because the loop never runs, so callers test for empty
            // separately. Null throws on Length and returns false through the catch. Only the
            // ASCII digits 0 to 9 count as digits.
            try
            {
                for (int i = 0; i < p_code.Length; i++)
                {
                    if (p_code.Substring(i, 1) != "0" &&
                        p_code.Substring(i, 1) != "1" &&
                        p_code.Substring(i, 1) != "2" &&
                        p_code.Substring(i, 1) != "3" &&
                        p_code.Substring(i, 1) != "4" &&
                        p_code.Substring(i, 1) != "5" &&
                        p_code.Substring(i, 1) != "6" &&
                        p_code.Substring(i, 1) != "7" &&
                        p_code.Substring(i, 1) != "8" &&
                        p_code.Substring(i, 1) != "9")
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// بررسی صحت کد ملی
        /// </summary>
        /// <param name="p_code">کد ملی</param>
        /// <returns></returns>
        public bool is_valid_melli_cod(string p_code)
        {
            // Checks a national code in order: exact length of cod_size, digits only, not ten
            // copies of one digit, then a check digit. A null argument throws at the length test,
            // so callers in this class either test for null first or wrap the call in try.
            Helper myHelper = new Helper();
            int[] codes = new int[cod_size];

            //-- بیشتر یا کمتر از استاندارد باشد غلط است
            if (p_code.Length != cod_size)
                return false;

            //-- همه ارقام باید عدد باشند
            else if (Is_Valid_Num(p_code) == false)
                return false;

            //-- کد های تکراری 10 رقمی غلط است
            else if (p_code == "0000000000" ||
                    p_code == "1111111111" ||
                    p_code == "2222222222" ||
                    p_code == "3333333333" ||
                    p_code == "4444444444" ||
                    p_code == "5555555555" ||
                    p_code == "6666666666" ||
                    p_code == "7777777777" ||
                    p_code == "8888888888" ||
                    p_code == "9999999999")
                return false;


            #region محاسبه کد ملی

            //-- تبدیل کد ملی به صورت یک آرایه برای پردازش  
            codes = myHelper.To_Int_Array(p_code);

            // The weighted sum comes from Helper.Calculate. Per the original comment beside it,
            // the last digit does not take part. Only the value modulo 11 is used below.
            int tempSum = myHelper.Calculate(codes);//-- رقم اخر مورد استفاده قرار نمی گیرد %11
            int tempRemainResult = tempSum % 11;
            int tempResult;
            // Remainders 0 and 1 map to themselves, and any other remainder r maps to 11 - r. For
            // example, a remainder of 5 requires a last digit of 6, and a remainder of 1 requires
            // 1.
            if (tempRemainResult == 0)
                tempResult = 0;
            else if (tempRemainResult == 1)
                tempResult = 1;
            else
                tempResult = 11 - tempRemainResult;

            //-- کد رقم اخر کد ملی را با عدد پردازش شده به دست آمده از محاسبه کد ملی کنترل می شود
            if (tempResult == codes[9])
                return true;
            else
                return false;

            #endregion
        }
        /// <summary>
        /// بررسی صحت تاریخ
        /// </summary>
        /// <param name="p_dat">تاریخ 8 رقمی خورشیدی</param>
        /// <returns>خطاها:0 تاریخ صحیح است 1 تاریخ بعد از امروز 2ماه اشتباه 3. روزهای ماه های 6 اولی اشتباه است 4روزهای ماه های بعدی اشتباه 5 روزهای سال کبیسه اشتباه 6سال اشتباه</returns>
        public Int32 chk_Pdat(Int32 p_dat)
        {
            // Returns 0 for a valid eight-digit solar date and a code from 1 to 6 otherwise, as
            // listed in the summary. The value must print as exactly eight digits, because the
            // year, month and day are read by fixed Substring positions from its text.
            Int32 sal = 0;
            // This starts at 6 and stays there if no branch sets it. In the shown logic that
            // happens only for month 12 with day 00.
            Int32 ret = 6;
            // The remainder of the year modulo 33 is used only in the day-30 test for month 12.
            sal = Int32.Parse(p_dat.ToString().Substring(0, 4)) % 33;
            // The future test runs before any month or day test. A future date returns 1 even when
            // its month or day is also invalid.
            if (p_dat > Get_SunToDay())
            {
                ret = 1;//تاریخ بعد از امروز است
            }
            else
            {
                // A month part of 00 or 13 and above returns 2 at once.
                if (Int32.Parse(p_dat.ToString().Substring(4, 2)) > 12 || Int32.Parse(p_dat.ToString().Substring(4, 2)) < 1) return 2; // ماه اشتباه است
                // Months 1 to 6 allow days 1 to 31. Day 00 or 32 and above returns 3.
                if (Int32.Parse(p_dat.ToString().Substring(4, 2)) >= 1 && Int32.Parse(p_dat.ToString().Substring(4, 2)) <= 6)
                {
                    if (Int32.Parse(p_dat.ToString().Substring(6, 2)) >= 1 && Int32.Parse(p_dat.ToString().Substring(6, 2)) <= 31)
                    {
                        ret = 0;
                    }
                    else
                    {
                        ret = 3;
                    }
                }
                else if (Int32.Parse(p_dat.ToString().Substring(4, 2)) >= 7 && Int32.Parse(p_dat.ToString().Substring(4, 2)) <= 11)
                {
                    // Months 7 to 11 allow days 1 to 30. Day 31 or 00 returns 4.
                    if (Int32.Parse(p_dat.ToString().Substring(6, 2)) >= 1 && Int32.Parse(p_dat.ToString().Substring(6, 2)) <= 30)
                    {
                        ret = 0;
                    }
                    else
                    {
                        ret = 4;
                    }
                }
                else if (Int32.Parse(p_dat.ToString().Substring(4, 2)) == 12)
                {
                    // Month 12 allows days 1 to 29 for every year. Day 30 depends on the year, and
                    // day 31 and above returns 4.
                    if (Int32.Parse(p_dat.ToString().Substring(6, 2)) >= 1 && Int32.Parse(p_dat.ToString().Substring(6, 2)) <= 29)
                    {
                        ret = 0;
                    }
                    else if (Int32.Parse(p_dat.ToString().Substring(6, 2)) == 30)
                    {
                        // Day 30 of month 12 is accepted only when the year's remainder modulo 33
                        // is one of these eight values. For example, a year equal to 33k + 17
                        // passes, and 33k + 18 returns 5.
                        if (sal == 1 || sal == 5 || sal == 9 || sal == 13 || sal == 17 || sal == 22 || sal == 26 || sal == 30)
                            ret = 0;
                        else
                        {
                            ret = 5;//کبیسه نمی باشد
                        }
                    }
                    else if (Int32.Parse(p_dat.ToString().Substring(6, 2)) > 30)
                    {
                        ret = 4;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// مقایسه دو تاریخ
        /// </summary>
        /// <param name="P_dat1">تاریخ کوچکتر</param>
        /// <param name="P_dat2">تاریخ بزرگتر</param>
        /// <returns></returns>
        public bool Cmpr_Two_Dat(string P_dat1, string P_dat2)
        {
            // Compares only the first four characters of each string as years. It returns true
            // when the first year is at least the second year plus 15: a first year of Y + 15
            // gives true, and Y + 14 gives false. Either string being "" gives false.
            bool ret = false;
            if (P_dat1 != "" && P_dat2 != "")
            {
                // Both strings must have at least four leading digits. Shorter or non-numeric text
                // throws out of this method, since nothing here catches it.
                if (int.Parse(P_dat1.Substring(0, 4)) < int.Parse(P_dat2.Substring(0, 4)) + 15)
                    ret = false;
                else
                    ret = true;
            }
            return ret;
        }
        /// <summary>
        /// مقایسه دو تاریخ
        /// </summary>
        /// <param name="p_dat1">تاریخ یک,سال</param>
        /// <param name="p_dat2">تاریخ دو , سال</param>
        /// <param name="Tolerance">تلرانس است</param>
        /// <returns></returns>
        public bool Cmpr_Two_Dat(string p_dat1, string p_dat2, int Tolerance)
        {
            // Parses both strings in full as decimals. It returns true when the first value plus
            // Tolerance is strictly below the second. For example, 10 with tolerance 5 against 16
            // gives true, and against 15 gives false. An empty argument gives false.
            bool ret = false;
            if (p_dat2 != "" && p_dat1 != "")
            {
                if (decimal.Parse(p_dat1) + Tolerance < decimal.Parse(p_dat2))
                    ret = true;
                else
                    ret = false;
            }
            return ret;
        }
        /// <summary>
        /// کد ملی شما تکراری نیست
        /// </summary>
        /// <param name="P_MelliCod"></param>
        /// <returns></returns>
        public bool Is_Uniq_MeliCod(string P_MelliCod)
        {
            // Returns true when the national code occurs at most once in Main, so a count of 0 or
            // 1 passes and 2 or more fails.
            string Res = "0";
            OleDbCommand mycmd = new OleDbCommand("SELECT     COUNT(CodeMelli) AS Expr1 FROM         Main " +
                                                  "WHERE     (CodeMelli = ?)", myAccess.oledbconn);
            // OleDb binds '?' placeholders by position, not by name. The parameter name is only a
            // label, and a null code is sent as "".
            mycmd.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);

            myAccess.Open();
            object result = mycmd.ExecuteScalar();
            // If the query returns no value, it is counted as zero rows.
            Res = result == null ? "0" : result.ToString();
            myAccess.Close();
            // true return
            if (Res == "1" || Res == "0")
                return true;
            else
                return false;
        }
        /// <summary>
        /// وجود کد ملی در دیتابیس چک می شود در صورت وجود شماره پرسنلی مساوی نباشد کد ملی تکراری است
        /// </summary>
        /// <param name="P_MelliCod"></param>
        /// <param name="P_Prs_Code">کد پرسنلی که در دیتابیس اضاقی می شود</param>
        /// <returns>اگر کد ملی وجود داشت صحیح است</returns>
        public bool Exist_MelliCod_mtn(string P_MelliCod, string P_Prs_Code)
        {
            // Returns true when the national code is already taken. The one exception is a single
            // row whose PersonelCode equals P_Prs_Code, which counts as the same person and
            // returns false. A count of zero returns false, and a count of two or more returns
            // true.
            Int32 Res = 0;
            OleDbCommand mycmd = new OleDbCommand("SELECT  COUNT(CodeMelli) AS Expr1 FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
            mycmd.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);

            myAccess.Open();
            object result = mycmd.ExecuteScalar();
            Res = result == null ? 0 : Int32.Parse(result.ToString());
            // The personnel code is compared only when exactly one row matches. The string
            // comparison is exact, so "0042" and "42" differ.
            if (Res == 1)
            {
                OleDbCommand mycmd_Temp = new OleDbCommand("SELECT  PersonelCode FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
                mycmd_Temp.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);
                myAccess.Open();
                object result_Temp = mycmd_Temp.ExecuteScalar();
                if (result_Temp.ToString() == P_Prs_Code)
                {
                    myAccess.Close();
                    return false;
                }
            }
            myAccess.Close();
            // This line is reached for count 0, for count 1 with a different personnel code, and
            // for counts above 1.
            if (Res == 0)
                return false;
            else
                return true;
        }
        /// <summary>
        /// وجود کد ملی در دیتابیس کنترل می شود در صورت وجود شماره پرسنلی و شماره وام مساوی است صحیح است در غیر این صورت خطا است
        /// </summary>
        /// <param name="P_MelliCod"></param>
        /// <param name="RadifBimeParam">شماره سریال دفترچه بیمه شده</param>
        /// <returns>اگر کد ملی وجود داشت صحیح است</returns>
        public bool Exist_MelliCod(string P_MelliCod, string RadifBimeParam)
        {
            // Returns true when the code is free, or when its single row has a RadifBimehShodeh or
            // a PersonelCode equal to RadifBimeParam. Any other existing code returns false.
            // CntrlCodeMelli passes a personnel code as RadifBimeParam, and both columns are
            // compared against it.
            string Res = "0";
            OleDbCommand mycmd = new OleDbCommand("SELECT  COUNT(CodeMelli) AS Expr1 FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
            mycmd.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);
            myAccess.Open();
            object result = mycmd.ExecuteScalar();
            Res = result == null ? "0" : result.ToString();
            if (Res == "1")
            {
                OleDbCommand mycmd_Radif = new OleDbCommand("SELECT  RadifBimehShodeh FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
                mycmd_Radif.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);
                OleDbCommand mycmd_Prs = new OleDbCommand("SELECT  PersonelCode FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
                mycmd_Prs.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);
                myAccess.Open();
                object result_Radif = mycmd_Radif.ExecuteScalar();
                object result_Prs = mycmd_Prs.ExecuteScalar();
                // With exactly one matching row, a match on either column counts as the same
                // record and the code is accepted.
                if (result_Radif.ToString() == RadifBimeParam || result_Prs.ToString() == RadifBimeParam)
                {
                    myAccess.Close();
                    return true;
                }
            }
            myAccess.Close();
            // A count of two or more, or one row with no matching column, falls through to false.
            if (Res == "0")
                return true;
            else
                return false;

        }
        /// <summary>
        /// وجود کد ملی در دیتابیس کنترل می شود در صورت وجود شماره پرسنلی و شماره وام مساوی است صحیح است در غیر این صورت خطا است این متد برای تحت تکفل کارگزینی است
        /// </summary>
        /// <param name="P_MelliCod"></param>
        /// <param name="P_Main_InsuredNumber">ردیف بیمه شده اصلی</param>
        /// <param name="P_InsuredNumber">ردیف بیمه شده</param>
        /// <returns>اگر کد ملی وجود داشت صحیح است</returns>
        public bool Exist_MelliCod_Child_mtn(string P_MelliCod, string P_Main_InsuredNumber, string P_InsuredNumber)
        {
            // Returns false when the code is free, or when its single row belongs to the same
            // dependent, meaning both its row number and its main row number match. Otherwise it
            // returns true, meaning the code is used elsewhere.
            string Res = "0";
            OleDbCommand mycmd = new OleDbCommand("SELECT  COUNT(CodeMelli) AS Expr1 FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
            mycmd.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);
            myAccess.Open();
            object result = mycmd.ExecuteScalar();
            Res = result == null ? "0" : result.ToString();
            if (Res == "1")
            {
                OleDbCommand mycmd_Radif = new OleDbCommand("SELECT  RadifBimehShodeh FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
                mycmd_Radif.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);
                OleDbCommand mycmd_Prs = new OleDbCommand("SELECT  RadifBimehShodehAsli FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
                mycmd_Prs.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);
                myAccess.Open();
                object result_Radif = mycmd_Radif.ExecuteScalar();
                object result_Prs = mycmd_Prs.ExecuteScalar();
                // The row number is compared with Equals on the object itself, not its text. That
                // comparison holds only when the provider returns the column value as a string
                // equal to P_InsuredNumber.
                if (P_InsuredNumber.Equals(result_Radif) && P_Main_InsuredNumber.Equals(result_Prs.ToString()))
                {
                    myAccess.Close();
                    return false;
                }
            }
            myAccess.Close();
            if (Res == "0")
                return false;
            else
                return true;

        }
        /// <summary>
        /// وجود کد ملی در دیتابیس کنترل می شود در صورت وجود شماره پرسنلی ، شماره وام و شماره شماره افراد تحت تکفل مساوی است صحیح است در غیر این صورت خطا است
        /// </summary>
        /// <param name="P_MelliCod"></param>
        /// <param name="PersonelCode">شماره پرسنلی</param>
        /// <param name="RadifBimeParam">شماره سریال دفترچه بیمه شده</param>
        /// <returns>اگر کد ملی وجود داشت صحیح است</returns>
        public bool Exist_MelliCod(string P_MelliCod, string PersonelCode, string RadifBimeParam)
        {
            // Returns true when the code is free, or when its single row passes the combined test
            // below. Otherwise it returns false.
            string Res = "0";
            OleDbCommand mycmd = new OleDbCommand("SELECT  COUNT(CodeMelli) AS Expr1 FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
            mycmd.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);

            myAccess.Open();
            object result = mycmd.ExecuteScalar();
            Res = result == null ? "0" : result.ToString();
            if (Res == "1")
            {
                OleDbCommand mycmd_Radif = new OleDbCommand("SELECT  RadifBimehShodeh FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
                mycmd_Radif.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);
                OleDbCommand mycmd_Prs = new OleDbCommand("SELECT  PersonelCode FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
                mycmd_Prs.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);

                OleDbCommand mycmd_Main = new OleDbCommand("SELECT  RadifBimehShodehAsli FROM  Main " +
                                                           "WHERE (CodeMelli = ?)", myAccess.oledbconn);
                mycmd_Main.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);
                myAccess.Open();
                object result_Radif = mycmd_Radif.ExecuteScalar();
                object result_Prs = mycmd_Prs.ExecuteScalar();
                object result_RadifAsli = mycmd_Main.ExecuteScalar();
                // Since && binds tighter than ||, the row is accepted in these cases. First, its
                // row number is the national code followed by "00" and either the stored personnel
                // code equals PersonelCode, or it differs but RadifBimeParam equals the stored row
                // number. Second, RadifBimeParam equals the stored row number and PersonelCode
                // equals the stored main row number. For code "0012345679", the expected row
                // number text is "001234567900".
                if (result_Radif.ToString().Equals(P_MelliCod + "00") &&
                   (!result_Prs.Equals(PersonelCode) && RadifBimeParam.Equals(result_Radif)) ||
                   (result_Radif.ToString().Equals(P_MelliCod + "00") && result_Prs.Equals(PersonelCode)) ||
                   (result_Radif.ToString().Equals(P_MelliCod + "00") && result_Prs.Equals(PersonelCode)
                   && RadifBimeParam.Equals(result_Radif)) ||
                   (RadifBimeParam.Equals(result_Radif) && PersonelCode.Equals(result_RadifAsli.ToString())))
                {
                    myAccess.Close();
                    return true;
                }
            }
            myAccess.Close();
            if (Res == "0")
                return true;
            else
                return false;
        }
        /// <summary>
        /// وجود کد ملی در دیتابیس کنترل می شود در صورت وجود غلط است در مورد تحت تکفل میتواند تکرای باشد برای کارگزینی
        /// </summary>
        /// <param name="P_MelliCod"></param>
        /// <returns>اگر کد ملی وجود داشت صحیح است</returns>
        public bool Exist_MelliCod(string P_MelliCod)
        {
            // Returns true only when no row has this national code, and false as soon as one row
            // exists.
            string Res = "0";
            OleDbCommand mycmd = new OleDbCommand("SELECT  COUNT(CodeMelli) AS Expr1 FROM  Main " +
                                                  "WHERE (CodeMelli = ?)", myAccess.oledbconn);
            mycmd.Parameters.AddWithValue("@CodeMelli", P_MelliCod ?? string.Empty);

            myAccess.Open();
            object result = mycmd.ExecuteScalar();
            Res = result == null ? "0" : result.ToString();
            myAccess.Close();
            if (Res == "0")
                return true;
            else
                return false;
        }
        /// <summary>
        /// وجود کد پرسنلی در دیتابیس کنترل می شود اگر وجود نداشت ریترن صحیح و
        /// اگر وجود داشت غلط را برمی گرداند
        /// </summary>
        /// <param name="p_prsnlCod">کد پرسنلی</param>
        /// <returns>true false</returns>
        public bool Exist_PersonleCod(string p_prsnlCod)
        {
            // Returns true when the personnel code is unused and false when any row has it.
            // Int32.Parse here expects the count to come back as plain integer text.
            string Res = "0";
            OleDbCommand mycmd = new OleDbCommand("SELECT COUNT(PersonelCode) AS Expr1 FROM   Main " +
                                                  "WHERE  (PersonelCode = ?)", myAccess.oledbconn);
            mycmd.Parameters.AddWithValue("@PersonelCode", p_prsnlCod ?? string.Empty);
            myAccess.Open();
            object result = mycmd.ExecuteScalar();
            Res = result == null ? "0" : result.ToString();
            myAccess.Close();
            if (Int32.Parse(Res) == 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// بررسی وجود کد پرسنلی در دیتا با در نظر گرفتن ردیف
        /// در صورت وجود مقدار صحیح و نبودن غلظ برمی گرداند
        /// </summary>
        /// <param name="p_prsnlCod">کد پرسنلی</param>
        /// <param name="RadifBimehShodeh">ردیف بیمه شده</param>
        /// <returns></returns>
        public bool CheckExist_PersonleCod(string p_prsnlCod, string RadifBimehShodeh)
        {
            // Counts rows with this personnel code that belong neither to the given row number nor
            // to rows whose main row number is the given one. It returns true when there are no
            // such rows, so the record and its dependents may share the code.
            string Res = "0";
            // The placeholders are filled in the order the parameters are added. The same value is
            // bound to both '<>' tests.
            OleDbCommand mycmd = new OleDbCommand("SELECT COUNT(PersonelCode) AS Expr1 FROM   Main " +
                                                  "WHERE  (PersonelCode = ?) AND (RadifBimehShodeh <> ?) AND (RadifBimehShodehAsli <> ?)", myAccess.oledbconn);
            mycmd.Parameters.AddWithValue("@PersonelCode", p_prsnlCod ?? string.Empty);
            mycmd.Parameters.AddWithValue("@RadifBimehShodeh", RadifBimehShodeh ?? string.Empty);
            mycmd.Parameters.AddWithValue("@RadifBimehShodehAsli", RadifBimehShodeh ?? string.Empty);
            myAccess.Open();
            object result = mycmd.ExecuteScalar();
            Res = result == null ? "0" : result.ToString();
            myAccess.Close();
            if (Res == "0")
                return true;
            else
                return false;
        }
        /// <summary>
        /// بررسی وجود کد پرسنلی در دیتا
        /// در صورت وجود مقدار صحیح و نبودن غلظ برمی گرداند
        /// </summary>
        /// <param name="RadifBimehShodehAsli"></param>
        /// <returns></returns>
        public bool Exist_RadifBimeAsli(string RadifBimehShodehAsli)
        {
            // Returns true when a row exists whose row number equals the argument and whose
            // relation code is the literal '01'.
            string Res = "0";
            OleDbCommand mycmd = new OleDbCommand("SELECT   COUNT(RadifBimehShodeh) AS Expr1 FROM   Main " +
                                                  "WHERE  (RadifBimehShodeh = ? AND CodeNesbat='01')", myAccess.oledbconn);
            mycmd.Parameters.AddWithValue("@RadifBimehShodeh", RadifBimehShodehAsli ?? string.Empty);

            myAccess.Open();
            object result = mycmd.ExecuteScalar();
            Res = result == null ? "0" : result.ToString();
            myAccess.Close();
            if (Res == "0")
                return false;
            else
                return true;
        }
        /////////////////////   کنترل های خواص   ////////////////////
        /// <summary>
        /// هر کاراکتری که عدد نباشد حذف می شود
        /// </summary>
        /// <param name="p_code"></param>
        /// <returns></returns>
        public string ReplaceByNum(string p_code)
        {
            // Removes every character that is not an ASCII digit. For example, "12-34 5" becomes
            // "12345". The foreach walks the original string, because reassigning p_code does not
            // change the sequence already being enumerated.
            Int32 i = p_code.Length;
            Int32 j = 0;
            foreach (char chr in p_code)
            {
                try
                {
                    if (chr.ToString() != "0" &&
                        chr.ToString() != "1" &&
                        chr.ToString() != "2" &&
                        chr.ToString() != "3" &&
                        chr.ToString() != "4" &&
                        chr.ToString() != "5" &&
                        chr.ToString() != "6" &&
                        chr.ToString() != "7" &&
                        chr.ToString() != "8" &&
                        chr.ToString() != "9")
                    {
                        // Replace drops every occurrence of that character at once. A character
                        // seen again later in the loop finds nothing left to replace.
                        p_code = p_code.Replace(chr.ToString(), "");
                    }
                }
                catch
                {
                    p_code.Remove(j, 1);
                    i--;
                }
                j++;
            }
            return p_code;
        }
        //کنترل صحت جنسیت

        /// <summary>
        /// کنترل جنسیت صحیح است 1 مرد 2 زن کنترل می کند
        /// </summary>
        /// <param name="P_CodJensiat">کد جنسیت</param>
        /// <returns>صحیح یا خطا</returns>
        public string CntrlCodJensiat(string P_CodJensiat)
        {
            // Any value other than exactly "1" or "2" fails, including null, "" and " 1".
            string ret = "";
            if (P_CodJensiat != "1" && P_CodJensiat != "2")
            {
                ret = ERR_JENSIAT;
            }
            return ret;

        }

        /// <summary>
        /// کنترل نام صحیح است یا کاراکتر غیر مجاز
        /// </summary>
        /// <param name="P_Nam">نام</param>
        /// <returns>صحیح یا خطا</returns>
        public string CntrlNam(string P_Nam)
        {
            // Empty or null returns ERR_NAM. A single character returns the "000201" message. Any
            // character outside the allowed set also returns "000201", and that overrides the
            // length message.
            string ret = "";
            if (P_Nam == null || P_Nam == "")
            {
                ret = ERR_NAM;
            }
            else if (P_Nam.Length < 2)
            {
                ret = ErrorClass.Select("000201");
            }
            // The loop checks every character even after the length test, so a one-character bad
            // name still ends with the same "000201" message.
            for (int i = 0; P_Nam != null && i < P_Nam.Length; i++)
            {
                // A character is allowed if it is a space, has a code from 1551 to 1679, or is one
                // of the four single codes 1688, 1705, 1711 and 1740. ASCII letters and digits are
                // not allowed.
                if (P_Nam[i] == ' ' ||
                    P_Nam[i] > 1550 && P_Nam[i] < 1680 ||
                    P_Nam[i] == (char)1688 || P_Nam[i] == (char)1705 || P_Nam[i] == (char)1711 ||
                    P_Nam[i] == (char)1740)
                {
                }
                else
                {
                    ret = ErrorClass.Select("000201");
                }

            }
            return ret;
        }
        /// <summary>
        /// کنترل نام خانوادگی صحیح است یا کاراکتر غیر مجاز
        /// </summary>
        /// <param name="P_Family">نام خانوادگی</param>
        /// <returns>صحیح یا خطا</returns>
        public string CntrlFamily(string P_Family)
        {
            // Uses the same rules and character set as CntrlNam, with ERR_LAST_NAM for empty input
            // and the "000301" message for short or bad text.
            string ret = "";
            if (P_Family == null || P_Family == "")
            {
                ret = ERR_LAST_NAM;
            }
            else if (P_Family.Length < 2)
            {
                ret = ErrorClass.Select("000301");
            }
            for (int i = 0; P_Family != null && i < P_Family.Length; i++)
            {
                if (P_Family[i] == ' ' ||
                    P_Family[i] > 1550 && P_Family[i] < 1680 ||
                    P_Family[i] == (char)1688 || P_Family[i] == (char)1705 || P_Family[i] == (char)1711 ||
                    P_Family[i] == (char)1740)
                {

                }
                else
                {
                    ret = ErrorClass.Select("000301");
                }
            }
            return ret;
        }
        /// <summary>
        /// کنترل صحبت تاریخ ورودی با توجه به ورود ناقص و صفر
        /// </summary>
        /// <param name="P_Date">تاریخ ورودی نا شمسی 8 رقمی</param>
        /// <returns>صحیح یا خطا</returns>
        public string CntrlDate(string P_Date)
        {
            // Checks an eight-digit date with no separators. Null, empty, non-digit text or a
            // length other than 8 gives ERR_DAT. An all-zero value or a zero year gives
            // ERR_DAT_Zero. Otherwise chk_Pdat's result picks the message, and 0 leaves "" for a
            // valid date.
            string ret = string.Empty;
            if (P_Date == null || P_Date == "" || !this.Is_Valid_Num(P_Date) || P_Date.Length != 8)
            {
                ret = ERR_DAT;
            }
            else if (Int32.Parse(P_Date) == 0 || Int32.Parse(P_Date.Substring(0, 4)) == 0)
            {
                // The zero-year test also keeps values such as "00001231" away from chk_Pdat,
                // whose Substring positions need the parsed number to print as eight digits.
                ret = ERR_DAT_Zero;

            }
            else
            {
                // Each chk_Pdat code maps to one message. For example, a month part of 13 gives 2
                // and ERR_DAT_MON, and day 31 in month 9 gives 4 and ERR_DAT_DAY2.
                Int32 ret_chk = chk_Pdat(Int32.Parse(P_Date));
                if (ret_chk == 1)
                {
                    ret = ERR_DAT_CMPR_TODAY;
                }
                else if (ret_chk == 2)
                {
                    ret = ERR_DAT_MON;
                }
                else if (ret_chk == 3)
                {
                    ret = ERR_DAT_DAY1;
                }
                else if (ret_chk == 4)
                {
                    ret = ERR_DAT_DAY2;
                }
                else if (ret_chk == 5)
                {
                    ret = ERR_DAT_DAY3;
                }
                else if (ret_chk == 6)
                {
                    ret = ERR_DAT;
                }
            }
            return ret;
        }
        /// <summary>
        /// کنترل تاریخ تولد
        /// </summary>
        /// <param name="P_Date">تاریخ ورودی</param>
        /// <returns></returns>
        public string CntrlBDate(string P_Date)
        {
            // Works like CntrlDate but uses a fixed text for the format failure and has no
            // separate zero test. chk_Pdat is called once to test for failure and again to pick
            // the message.
            string ret = "";
            if (P_Date == null || P_Date == "" || !this.Is_Valid_Num(P_Date) || P_Date.Length != 8)
            {
                ret = "تاریخ تولد مشکل دارد";
            }
            else if (chk_Pdat(Int32.Parse(P_Date)) != 0)
            {
                Int32 ret_chk = chk_Pdat(Int32.Parse(P_Date));
                if (ret_chk == 1)
                {
                    ret = ERR_DAT_CMPR_TODAY;
                }
                else if (ret_chk == 2)
                {
                    ret = ERR_DAT_MON;
                }
                else if (ret_chk == 3)
                {
                    ret = ERR_DAT_DAY1;
                }
                else if (ret_chk == 4)
                {
                    ret = ERR_DAT_DAY2;
                }
                else if (ret_chk == 5)
                {
                    ret = ERR_DAT_DAY3;
                }
                else if (ret_chk == 6)
                {
                    ret = ERR_DAT;
                }
            }
            return ret;
        }
        /// <summary>
        /// نوع لیست خالی است یا 00 است
        /// </summary>
        /// <param name="P_KindeCode">نوع لیست فی المجموع پرداخت الحاقی دستی و ... بررسی می شوند</param>
        /// <returns>صحیح یا خطا</returns>
        public string CntrlKindCode(string P_KindeCode)
        {
            // Rejects null, "" and "00". Any other text, including "0" or "000", passes.
            string ret = "";
            if (P_KindeCode == null || P_KindeCode == "" || P_KindeCode == "00")
            {
                ret = ERR_KINDLIST;
            }
            return ret;

        }
        /// <summary>
        /// کنترل شماره شناسنامه خالی یا صفر  یا عدد نباشد خطا می دهد
        /// </summary>
        /// <param name="P_ShomareShenasnameh"></param>
        /// <returns></returns>
        public string CntrlShomareShenasnameh(string P_ShomareShenasnameh)
        {
            string ret = "";
            try
            {
                // Zero in any form, such as "0" or "000", fails, and so does text that Int64.Parse
                // rejects, through the catch. Any text Int64.Parse accepts with a nonzero value
                // passes.
                if (P_ShomareShenasnameh == null || P_ShomareShenasnameh == "" || Int64.Parse(P_ShomareShenasnameh) == 0)
                {
                    ret = ERR_SHENASNAMEH;
                }
                return ret;
            }
            catch
            {
                return ERR_SHENASNAMEH;
            }


        }
        public string CntrlMobileNum(string P_Mobile_Num)
        {
            try
            {
                // Int64.Parse runs before the length test, so non-numeric text throws and the
                // catch returns ERR_Mob. A number must be 11 characters long and start with "09".
                // For example, "0912" fails on length.
                if (P_Mobile_Num == null || P_Mobile_Num == "" || Int64.Parse(P_Mobile_Num) == 0 || P_Mobile_Num.Length != 11 || P_Mobile_Num.Substring(0, 2) != "09")
                {
                    return ERR_Mob;
                }
                Int32 thirdDigit = Int32.Parse(P_Mobile_Num.Substring(2, 1));
                Int32 fourthDigit = Int32.Parse(P_Mobile_Num.Substring(3, 1));
                // The third digit must be 0 to 3, and a third digit of 2 also needs a nonzero
                // fourth digit. For example, a number starting "0912" passes, one starting "0920"
                // fails, and one starting "094" fails.
                if (thirdDigit > 3)
                {
                    return ERR_Mob;
                }
                else if (thirdDigit == 2)
                {
                    if (fourthDigit == 0)
                    {
                        return ERR_Mob;
                    }
                }
                return string.Empty;
            }
            catch
            {
                return ERR_Mob;
            }
        }

        /// <summary>
        ///  کنترل شماره حساب
        /// </summary>
        /// <param name="ACCOUNT_CODE"></param>
        /// <param name="Bank_ID"></param>
        /// <returns></returns>
        public string CntrlACCOUNT_CODE(string ACCOUNT_CODE, Int32 Bank_ID)
        {
            string ret = "";
            if (Bank_ID != 0)
            {
                if (string.IsNullOrEmpty(ACCOUNT_CODE))
                    return ERR_ACCOUNT_CODE;
                // Is_Valid_Num runs before long.Parse, so a non-numeric account number returns
                // the message. An all-zero account number fails too. The account number must be 13
                // or 14 characters long.
                if ((!this.Is_Valid_Num(ACCOUNT_CODE) || long.Parse(ACCOUNT_CODE) == 0) || (ACCOUNT_CODE == null || ACCOUNT_CODE == ""))
                {
                    ret = ERR_ACCOUNT_CODE;
                }
                else
                {
                    // For example, a 13-digit "1234567890123" passes and a 12-digit value fails.
                    if (ACCOUNT_CODE.Length != 13 && ACCOUNT_CODE.Length != 14)
                        ret = ERR_ACCOUNT_CODE;
                }
            }
            return ret;

        }
        public string CntrlCard_Num(string Card_Num, Int32 Bank_ID)
        {
            string ret = "";
            // The card number is required regardless of Bank_ID. It must be all ASCII digits,
            // nonzero and exactly 16 characters long, or ERR_CARD_NUM is returned.
            if (string.IsNullOrEmpty(Card_Num))
                return ERR_CARD_NUM;
            else
            {
                if ((!this.Is_Valid_Num(Card_Num) || long.Parse(Card_Num) == 0) || (Card_Num == null || Card_Num == ""))
                {
                    ret = ERR_CARD_NUM;
                }
                else
                {
                    // For example, 15 or 17 digits fail even if they are numeric and nonzero.
                    if (Card_Num.Length != 16)
                        ret = ERR_CARD_NUM;
                }
                return ret;
            }

        }
        public string Cntrl_Iban(string P_Iban_Num)
        {
            string Val = "";
            // A bare "IR" is treated as empty, the same as null or "", and returns the empty-IBAN
            // message rather than the format message. Contains runs before Substring, so a value
            // shorter than 2 characters gets the format message.
            if (P_Iban_Num == "" || P_Iban_Num == null || P_Iban_Num == "IR")
            {
                return ERR_IBAN_Empt;
            }
            else if ((P_Iban_Num.Contains("IR") && P_Iban_Num.Substring(2).Length != 24) || (P_Iban_Num.Length != 24 && !P_Iban_Num.Contains("IR")))
            {
                return ERR_IBAN;
            }
            else
            {
                string Iban_Temp;
                // Any occurrence of "IR", not only a leading one, causes the first two characters
                // to be dropped. After the length test above, Iban_Temp is 24 characters long.
                if (P_Iban_Num.Contains("IR"))
                    Iban_Temp = P_Iban_Num.Substring(2);
                else
                    Iban_Temp = P_Iban_Num;
                // The first two characters move to the end behind the fixed text "1827". If
                // Iban_Temp is two check characters followed by 22 others, the tested number is
                // those 22, then 1827, then the two, giving 22 + 4 + 2 = 28 digits.
                string newIban = Iban_Temp.Substring(2, 22);
                string first2Char = Iban_Temp.Substring(0, 2);
                Iban_Temp = newIban + "1827" + first2Char;


                // A 28-digit number still fits in decimal, whose maximum is about 7.9e28, so no
                // precision is lost before the modulo. A non-digit character gives 0, which fails
                // the check below.
                decimal rem = this.Is_Valid_Num(Iban_Temp) ? decimal.Parse(Iban_Temp) : 0;
                // Only a remainder of exactly 1 modulo 97 is accepted, and then Val returns "".
                if (rem % 97 != 1)
                {
                    return ERR_IBAN;
                }
                else
                    return Val;
            }
        }

        public string CntrlTell(string Tell)
        {
            // Empty or null is accepted and returns "", so the phone number is optional.
            string ret = "";
            if (string.IsNullOrEmpty(Tell))
                return ret;
            else
            {
                // Is_Valid_Num runs before Int64.Parse, so non-digit text returns ERR_Tell without
                // throwing. An all-zero number also fails.
                if (Tell == null || Tell == "" || !this.Is_Valid_Num(Tell) || Int64.Parse(Tell) == 0)
                {
                    ret = ERR_Tell;
                }
                // This length test runs even after a failure above. For example, "1234" is numeric
                // and nonzero but still returns ERR_Tell.
                if (Tell.Length < 5)
                    ret = ERR_Tell;
                return ret;
            }

        }

        /// <summary>
        /// شماره دفترچه بیمه خالی یا صفر یا غیر عددی باشد
        /// </summary>
        /// <param name="P_ShomareDaftarcheBim">شماره دفترچه بیمه</param>
        /// <returns></returns>
        public string CntrlShomareDaftarcheBim(string P_ShomareDaftarcheBim)
        {
            string ret = "";
            try
            {
                // Int64.Parse runs before Is_Valid_Num, so non-numeric text throws and the catch
                // returns the same message. Zero values such as "000" also fail.
                if (P_ShomareDaftarcheBim == null || P_ShomareDaftarcheBim == "" || Int64.Parse(P_ShomareDaftarcheBim) == 0 || !this.Is_Valid_Num(P_ShomareDaftarcheBim))
                {
                    ret = ERR_DAFTARCHE_NUM;
                }
                return ret;
            }
            catch
            {
                return ERR_DAFTARCHE_NUM;
            }
        }
        /// <summary>
        /// کد ملی خالی یا اشتابه باشد
        /// </summary>
        /// <param name="P_CodeMelli"></param>
        /// <param name="PersonelCode">کد پرسنلی</param>
        /// <returns></returns>
        public string CntrlCodeMelli(string P_CodeMelli, string PersonelCode)
        {
            // Checks format and checksum, then rejects a code that appears two or more times in
            // Main, then rejects a single existing row whose row number and personnel code both
            // differ from PersonelCode. The last case gives the "not unique" message, and the
            // earlier ones give ERR_MELLI_COD.
            try
            {
                string Val = "";
                if ((P_CodeMelli == null || P_CodeMelli == "") || (is_valid_melli_cod(P_CodeMelli) == false))
                {
                    Val = ERR_MELLI_COD;
                }
                else if (Is_Uniq_MeliCod(P_CodeMelli) == false)
                {
                    Val = ERR_MELLI_COD;
                }
                else if (Exist_MelliCod(P_CodeMelli, PersonelCode) == false)
                {
                    Val = ERR_MELLI_COD_UNIQ;
                }
                return Val;
            }
            catch
            {
                return ERR_MELLI_COD;
            }
        }

        /// <summary>
        /// کد ملی خالی یا اشتابه باشد برای کارگزینی 
        /// </summary>
        /// <param name="P_CodeMelli"></param>
        /// <param name="PersonelCode">کد پرسنلی</param>
        /// <returns></returns>
        public string CntrlCodeMelli_mtn(string P_CodeMelli, string PersonelCode)
        {
            // This variant is used in the personnel-list flow. Besides format and checksum, it
            // rejects any code whose numeric value is 9900000013 or more, and it uses
            // Exist_MelliCod_mtn, where true means the code already belongs to another personnel
            // code.
            try
            {
                string Val = "";
                if ((P_CodeMelli == null || P_CodeMelli == "") || (is_valid_melli_cod(P_CodeMelli) == false))
                {
                    Val = ERR_MELLI_COD;
                }
                else if (long.Parse(P_CodeMelli) >= 9900000013)
                {
                    Val = ERR_MELLI_COD;
                }
                else if (Exist_MelliCod_mtn(P_CodeMelli, PersonelCode) == true)
                {
                    Val = ERR_MELLI_COD_UNIQ;
                }
                return Val;
            }
            catch
            {
                return ERR_MELLI_COD;
            }
        }
        /// <summary>
        /// کد ملی خالی یا اشتابه باشد
        /// </summary>
        /// <param name="P_CodeMelli">کد ملی</param>
        /// <param name="PersonelCode">کد پرسنلی</param>
        /// <param name="RadifBimeShode">ردیف بیمه برای بیمه گران</param>
        /// <returns></returns>
        public string CntrlCodeMelli(string P_CodeMelli, string PersonelCode, string RadifBimeShode)
        {
            // Same steps as the two-argument CntrlCodeMelli, but the existence test is the
            // three-argument Exist_MelliCod, which also compares the stored main row number and
            // the national code followed by "00".
            try
            {
                string Val = "";
                if ((P_CodeMelli == null || P_CodeMelli == "") || (is_valid_melli_cod(P_CodeMelli) == false))
                {
                    Val = ERR_MELLI_COD;
                }
                else if (Is_Uniq_MeliCod(P_CodeMelli) == false)
                {
                    Val = ERR_MELLI_COD;
                }
                else if (Exist_MelliCod(P_CodeMelli, PersonelCode, RadifBimeShode) == false)
                {
                    Val = ERR_MELLI_COD_UNIQ;
                }
                return Val;
            }
            catch
            {
                return ERR_MELLI_COD;
            }
        }
        /// <summary>
        /// کد ملی خالی یا اشتابه باشد تحت تکفل کارگزینی
        /// </summary>
        /// <param name="P_CodeMelli">کد ملی</param>
        /// <param name="P_Main_InsuredNumber">ردیف بیمه شده اصلی</param>
        /// <param name="P_InsuredNumber">ردیف بیمه</param>
        /// <returns></returns>
        public string CntrlCodeMelli_Child_mtn(string P_CodeMelli, string P_Main_InsuredNumber, string P_InsuredNumber)
        {
            // Dependent version for the personnel-list flow. After format, checksum and the
            // at-most-once count, the code is accepted only if it is new or its single row has
            // both the same row number and the same main row number.
            try
            {
                string Val = "";
                if ((P_CodeMelli == null || P_CodeMelli == "") || (is_valid_melli_cod(P_CodeMelli) == false))
                {
                    Val = ERR_MELLI_COD;
                }
                else if (Is_Uniq_MeliCod(P_CodeMelli) == false)
                {
                    Val = ERR_MELLI_COD;
                }
                else if (Exist_MelliCod_Child_mtn(P_CodeMelli, P_Main_InsuredNumber, P_InsuredNumber) == true)
                {
                    Val = ERR_MELLI_COD_UNIQ;
                }
                return Val;
            }
            catch
            {
                return ERR_MELLI_COD;
            }
        }
        /// <summary>
        /// نسبت خالی باشد خطا می دهد
        /// </summary>
        /// <param name="P_CodeNesbat"></param>
        /// <returns></returns>
        public string CntrlCodeNesbat(string P_CodeNesbat)
        {
            // Only null or "" fails. Any other relation code is accepted without checking against
            // a list.
            string ret = "";
            if (P_CodeNesbat == null || P_CodeNesbat == "")
            {
                ret = ERR_NESBAT;
            }
            return ret;

        }
        /// <summary>
        /// کد پرسنلی خالی یا صفر است ریترن فالس
        /// </summary>
        /// <param name="P_Personel_Cod"></param>
        /// <returns></returns>
        public string CntrlPersonel_Cod(string P_Personel_Cod)
        {
            // Leading zeros are allowed because the zero test is numeric. For example, "0042"
            // passes and "000" fails.
            string ret = "";
            // Is_Valid_Num runs before decimal.Parse, so non-numeric text returns the message.
            if (P_Personel_Cod == null || P_Personel_Cod == "" || !this.Is_Valid_Num(P_Personel_Cod) || decimal.Parse(P_Personel_Cod) == 0)
            {
                ret = ERR_PERESONEL_COD;
            }
            return ret;

        }
        public string CntrlRadifBimeShodeh(string P_radifBimeShodeh)
        {
            // The row number must be non-empty, all ASCII digits and nonzero, or ERR_RADIFBIMEH is
            // returned. Is_Valid_Num runs before decimal.Parse, so text like "12a" returns the
            // message without throwing.
            string ret = "";
            if (P_radifBimeShodeh != null)
            {
                if (P_radifBimeShodeh.Length > 0)
                {
                    if (!this.Is_Valid_Num(P_radifBimeShodeh) || decimal.Parse(P_radifBimeShodeh) == 0)
                    {
                        ret = ERR_RADIFBIMEH;
                    }
                }
                else
                {
                    ret = ERR_RADIFBIMEH;
                }
            }
            else
            {
                ret = ERR_RADIFBIMEH;
            }
            return ret;

        }
        public string CntrlRadifBimeShodeh_FK(string P_radifBimeShodeh_FK)
        {
            // Same rules as CntrlRadifBimeShodeh, returning ERR_RADIFBIMEH_FK, for the reference
            // to a main row number.
            string ret = "";
            if (P_radifBimeShodeh_FK != null)
            {
                if (P_radifBimeShodeh_FK.Length > 0)
                {
                    if (!this.Is_Valid_Num(P_radifBimeShodeh_FK) || decimal.Parse(P_radifBimeShodeh_FK) == 0)
                    {
                        ret = ERR_RADIFBIMEH_FK;
                    }
                }
                else
                {
                    ret = ERR_RADIFBIMEH_FK;
                }
            }
            else
            {
                ret = ERR_RADIFBIMEH_FK;
            }
            return ret;

        }
        /// <summary>
        /// نام پدر خالی یا اشتباه باشد
        /// </summary>
        /// <param name="P_FatherNam"></param>
        /// <returns></returns>
        public string CntrlFatherNam(string P_FatherNam)
        {
            // Uses the same rules and character set as CntrlNam, with ERR_FATHER_NAM for empty
            // input and the "009001" message for a one-character or bad-character name.
            string ret = "";
            if (P_FatherNam == null || P_FatherNam == "")
            {
                ret = ERR_FATHER_NAM;
            }
            else if (P_FatherNam.Length < 2)
            {
                ret = ErrorClass.Select("009001");
            }
            for (int i = 0; P_FatherNam != null && i < P_FatherNam.Length; i++)
            {
                if (P_FatherNam[i] == ' ' ||
                    P_FatherNam[i] > 1550 && P_FatherNam[i] < 1680 ||
                    P_FatherNam[i] == (char)1688 || P_FatherNam[i] == (char)1705 || P_FatherNam[i] == (char)1711 ||
                    P_FatherNam[i] == (char)1740)
                {
                }
                else
                {
                    ret = ErrorClass.Select("009001");
                }
            }
            return ret;

        }
        /// <summary>
        /// کد بیمه خالی یا 0 است
        /// </summary>
        /// <param name="P_Inssrnc_Id">کد بیمه</param>
        /// <returns></returns>
        public string CntrlInssrnc_Id(string P_Inssrnc_Id)
        {
            // Only null, "" and the exact text "0" fail. "00" or non-numeric text passes here, and
            // CheckSubMain's int.Parse handles the non-numeric case.
            string ret = "";
            if (P_Inssrnc_Id == null || P_Inssrnc_Id == "" || P_Inssrnc_Id == "0")
            {
                ret = ERR_INSURNC;
            }
            return ret;

        }
        /// <summary>
        /// کد تابعیت باید 1 یا 2 باشد
        /// </summary>
        /// <param name="P_SubordinateCod">کد تابعیت</param>
        /// <returns></returns>
        public string CntrlSubordinateCod(string P_SubordinateCod)
        {
            // Exactly "1" or "2" passes. Null and any other text fail.
            string ret = "";
            if (P_SubordinateCod != "1" && P_SubordinateCod != "2")
            {
                ret = ERR_SUBORDINAT;
            }
            return ret;
        }
        /// <summary>
        /// کنترل کد تاهل را می گیرد خالی باشد غلط است
        /// </summary>
        /// <param name="P_Marital_Cod">کد تاهل</param>
        /// <returns></returns>
        public string CntrlMaritalCod(string P_Marital_Cod)
        {
            // Null, "" and the exact text "0" fail. Other values, such as "00" or "3", pass
            // without a range check.
            string ret = "";
            if (P_Marital_Cod == null || P_Marital_Cod == "" || P_Marital_Cod == "0")
            {
                ret = ERR_MARITAL;
            }
            return ret;
        }
    }
}
