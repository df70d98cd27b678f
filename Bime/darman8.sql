-- The program's database. The build makes darman8.mdb from this file with sqlite3: a SQLite file,
-- read through the OleDb stand-in in stubs/OleDb.cs.
CREATE TABLE Main (
    RadifBimehShodeh TEXT PRIMARY KEY,
    CodeJensiat TEXT,
    Name TEXT,
    Family TEXT,
    DateOfBirth TEXT,
    KindCode TEXT,
    ShomareShenasnameh TEXT,
    CodeMelli TEXT,
    ShomareDaftarcheBim TEXT,
    CodeNesbat TEXT,
    PersonelCode TEXT,
    RadifBimehShodehAsli TEXT,
    EmploymentDate TEXT,
    FatherName TEXT,
    FirstInsuranceId TEXT,
    SubordinateCode TEXT,
    RecordStatus TEXT,
    MaritalStatus TEXT,
    BANK_ID TEXT,
    ACCOUNT_CODE TEXT,
    TEL_NUM TEXT,
    MOBILE_NUM TEXT,
    ActiveFlag TEXT,
    Janbazi_Percent TEXT,
    List_No INTEGER,
    IBAN_NUM TEXT,
    ExpDate TEXT,
    ImportFlag TEXT
);

CREATE TABLE PolicyHolder (
    ID INTEGER PRIMARY KEY,
    Province_Cod INTEGER,
    City_Cod INTEGER,
    Contract_Num TEXT,
    Policy_Holder_Nam TEXT,
    Info_Stat TEXT,
    Error_Count INTEGER,
    Edit_Dat INTEGER,
    App_Desc TEXT,
    ListType INTEGER,
    Branch_Name TEXT,
    Branch_Tell TEXT,
    Contract_Start_Date TEXT,
    Contract_End_Date TEXT,
    Contract_Fax TEXT,
    Surgery_General_Cost TEXT,
    Surgery_Expert_Cost TEXT,
    Sezarian_Cost TEXT,
    Franshiz_Percent TEXT,
    Last_List_No INTEGER
);
INSERT INTO PolicyHolder (ID, Province_Cod, City_Cod, Contract_Num, Policy_Holder_Nam, Info_Stat, Error_Count, Edit_Dat, ListType, Last_List_No)
VALUES (1, 0, 0, '', '', '0', 0, 0, 0, 0);

-- Kind codes of the lists: FLG_LIST_TYP is the list type a code belongs to.
CREATE TABLE KindList (COD TEXT, FLG_LIST_TYP TEXT);
INSERT INTO KindList VALUES ('01', '0');
INSERT INTO KindList VALUES ('09', '2');
INSERT INTO KindList VALUES ('03', '2');
INSERT INTO KindList VALUES ('10', '3');
INSERT INTO KindList VALUES ('11', '3');
INSERT INTO KindList VALUES ('17', '4');

CREATE TABLE Errors (Err_Cod TEXT PRIMARY KEY, Err_Desc TEXT);
INSERT INTO Errors VALUES ('001', 'تاریخ وارد شده مشکل دارد');
INSERT INTO Errors VALUES ('0009', 'ترتیب تاریخ ها درست نیست');
INSERT INTO Errors VALUES ('002', 'کد ملی نادرست است');
INSERT INTO Errors VALUES ('0008', 'کد ملی تکراری است');
INSERT INTO Errors VALUES ('0002', 'نام را وارد کنید');
INSERT INTO Errors VALUES ('000201', 'نام باید دست کم دو حرف و تنها با حروف فارسی باشد');
INSERT INTO Errors VALUES ('0003', 'نام خانوادگی را وارد کنید');
INSERT INTO Errors VALUES ('000301', 'نام خانوادگی باید دست کم دو حرف و تنها با حروف فارسی باشد');
INSERT INTO Errors VALUES ('004', 'شماره دفترچه بیمه نادرست است');
INSERT INTO Errors VALUES ('003', 'شماره شناسنامه نادرست است');
INSERT INTO Errors VALUES ('036', 'نسبت را وارد کنید');
INSERT INTO Errors VALUES ('009', 'نام پدر را وارد کنید');
INSERT INTO Errors VALUES ('009001', 'نام پدر باید دست کم دو حرف و تنها با حروف فارسی باشد');
INSERT INTO Errors VALUES ('006', 'کد بیمه گر اول را وارد کنید');
INSERT INTO Errors VALUES ('0004', 'وضعیت تاهل را وارد کنید');
INSERT INTO Errors VALUES ('0007', 'کد تحت تکفل باید 1 یا 2 باشد');
INSERT INTO Errors VALUES ('005', 'کد پرسنلی نادرست است');
INSERT INTO Errors VALUES ('0006', 'کد جنسیت باید 1 (مرد) یا 2 (زن) باشد');
INSERT INTO Errors VALUES ('008', 'نوع لیست را انتخاب کنید');
INSERT INTO Errors VALUES ('1000', 'روز تاریخ باید از 1 تا 31 باشد');
INSERT INTO Errors VALUES ('1001', 'روز تاریخ در ماه های مهر تا اسفند باید از 1 تا 30 باشد');
INSERT INTO Errors VALUES ('1002', 'اسفند سال غیر کبیسه 29 روز دارد');
INSERT INTO Errors VALUES ('1003', 'ماه تاریخ باید از 1 تا 12 باشد');
INSERT INTO Errors VALUES ('1004', 'تاریخ از تاریخ امروز بزرگتر است');
INSERT INTO Errors VALUES ('1005', 'کد پرسنلی تکراری است');
INSERT INTO Errors VALUES ('1007', 'ردیف بیمه شده نادرست است');
INSERT INTO Errors VALUES ('1008', 'ردیف بیمه شده اصلی نادرست است');
INSERT INTO Errors VALUES ('0011', 'تاریخ یا سال آن صفر است');
INSERT INTO Errors VALUES ('1010', 'شماره کارت باید 16 رقم باشد');
INSERT INTO Errors VALUES ('1011', 'شماره شبا نادرست است');
INSERT INTO Errors VALUES ('1012', 'شماره شبا را وارد کنید');
INSERT INTO Errors VALUES ('1009', 'شماره حساب نادرست است. شماره حساب باید 13 یا 14 رقم باشد');
INSERT INTO Errors VALUES ('10010', 'شماره تلفن نادرست است');
INSERT INTO Errors VALUES ('10011', 'شماره همراه باید 11 رقم و با 09 آغاز شود');

CREATE TABLE LogErrors (ErrCode TEXT, ErrDes TEXT, RadifBimehShodeh TEXT);
