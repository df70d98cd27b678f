using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

// The tests share the program's one database file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bime.Tests
{
    internal static class TestData
    {
        public const string Iban = "IR270170000000100324200001";

        /// <summary>
        /// Empties Main and LogErrors and sets the policyholder the imports read.
        /// </summary>
        public static void Clear()
        {
            new Class_Main().DeleteAll();
            new Class_Control().ClearLogError();
            Class_PolicyHolder.PolicyFeilds policy = new Class_PolicyHolder.PolicyFeilds();
            policy.Name = "شرکت نمونه";
            policy.ContractNum = "1395/123/45/6";
            policy.InfoStat = "0";
            new Class_PolicyHolder().UpdateAfterImport(policy);
        }

        /// <summary>
        /// A person whose every field passes the checks of Class_Control.
        /// </summary>
        public static Class_Main.MainFeilds Person(string radif, string radifAsli, string nesbat, string melli)
        {
            Class_Main.MainFeilds f = new Class_Main.MainFeilds();
            f.RadifBimehShodeh_Num = radif;
            f.RadifBimehShodehAsli_Num = radifAsli;
            f.CodeNesbat_FK = nesbat;
            f.Meli_Cod = melli;
            f.PersonnelCode = radif;
            f.CodeJensiat_FK = "1";
            f.FName = "علی";
            f.LName = "رضایی";
            f.Father_Fnam = "حسن";
            f.BirthDat = "13600101";
            f.EmplDat = "13900101";
            f.KindCode_FK = "01";
            f.Id_Num = "123";
            f.INbook_Num = "456";
            f.Insrnc_IdFk = 1;
            f.SubordinateCod_FK = "1";
            f.Status_Typ = "0";
            f.Marital_Cod = 2;
            f.Mob_Number = "09121234567";
            f.IBAN_NUM = Iban;
            return f;
        }

        public static void Store(params Class_Main.MainFeilds[] people)
        {
            int errors = 0;
            string desc = "";
            foreach (Class_Main.MainFeilds f in people)
                Assert.True(new Class_Main().Insert(f, ref errors, ref desc));
        }

        /// <summary>
        /// Runs job with a timer on this thread that closes each modal dialog the job opens, with
        /// the result that answer gives for it.
        /// </summary>
        public static void Answer(Action job, Func<Form, DialogResult> answer)
        {
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        dialog.DialogResult = answer(dialog);
                };
                timer.Start();
                job();
            }
        }

        /// <summary>
        /// Runs SQL of a test's own on the program's database, for what no call of the program
        /// writes or reads.
        /// </summary>
        public static object Sql(string sql)
        {
            using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "darman8.mdb")))
            {
                db.Open();
                return new SqliteCommand(sql, db).ExecuteScalar();
            }
        }

        public static string Text(Form dialog)
        {
            return string.Join("\n", dialog.Controls.OfType<Label>().Select(l => l.Text));
        }
    }
}
