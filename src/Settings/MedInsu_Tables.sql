-- MedInsu_Tables: the insurance platform's tables that the client's SQL (codes 09010059/61/63/68/69) and the
-- platform codes read and write. Times are 'yyyy-MM-dd HH:mm:ss' text; amounts are never null.
-- Interface_Dr/InterfaceDr, Adm_Dr/AdmID, insutype/InsuranceType and clr_type/ClearingType hold the same values:
-- the client's SQL filters on one spelling and reads the other.

CREATE TABLE Settlement (
  Hosp_Dr INT NOT NULL,
  Interface_Dr INT NOT NULL,
  InterfaceDr INT NOT NULL,
  Adm_Dr VARCHAR(50),
  AdmID VARCHAR(50),
  admType VARCHAR(10),
  BillID VARCHAR(50),
  RecordID VARCHAR(50),
  SettlementID VARCHAR(50) NOT NULL,
  MdtrtID VARCHAR(50),
  OrganSettlementID VARCHAR(50),
  PersonnelNO VARCHAR(50),
  PatientName VARCHAR(100),
  CertificateType VARCHAR(10),
  CertificateNO VARCHAR(50),
  MdtrtCertType VARCHAR(10),
  Gender VARCHAR(4),
  Nation VARCHAR(10),
  BirthDay VARCHAR(20),
  Age DECIMAL(5,1) NOT NULL DEFAULT 0,
  PersonType VARCHAR(10),
  InsuranceType VARCHAR(10),
  insutype VARCHAR(10),
  MedicalType VARCHAR(10),
  ClearingType VARCHAR(10),
  clr_type VARCHAR(10),
  ClearingWay VARCHAR(10),
  ClearingOrgan VARCHAR(20),
  insuplc_admdvs VARCHAR(10),
  OccurTime TIMESTAMP,
  SettlementTime TIMESTAMP,
  BillType INT NOT NULL DEFAULT 1,
  ValidFlag INT NOT NULL DEFAULT 1,
  msgid VARCHAR(40),
  MainSettlementIDOfMutualAid VARCHAR(50),
  MutualAidFlag INT NOT NULL DEFAULT 0,
  Sumamt DECIMAL(16,2) NOT NULL DEFAULT 0,
  FundPaySumamt DECIMAL(16,2) NOT NULL DEFAULT 0,
  AccountPaySumamt DECIMAL(16,2) NOT NULL DEFAULT 0,
  PersonCashPay DECIMAL(16,2) NOT NULL DEFAULT 0,
  AccountMutualAidAmount DECIMAL(16,2) NOT NULL DEFAULT 0,
  PersonPaySumamt DECIMAL(16,2) NOT NULL DEFAULT 0,
  OwnPayAmount DECIMAL(16,2) NOT NULL DEFAULT 0,
  OverLimitAmount DECIMAL(16,2) NOT NULL DEFAULT 0,
  PreSelfPayAmount DECIMAL(16,2) NOT NULL DEFAULT 0,
  InPolicyRangeAmount DECIMAL(16,2) NOT NULL DEFAULT 0,
  ActualPayDeductible DECIMAL(16,2) NOT NULL DEFAULT 0,
  HealthInsurancePay DECIMAL(16,2) NOT NULL DEFAULT 0,
  HealthInsuranceRatio DECIMAL(16,4) NOT NULL DEFAULT 0,
  CivilserviceAllowancePay DECIMAL(16,2) NOT NULL DEFAULT 0,
  SeriousIllnessPay DECIMAL(16,2) NOT NULL DEFAULT 0,
  LargeExpensesSupplementPay DECIMAL(16,2) NOT NULL DEFAULT 0,
  EnterpriseSupplementPay DECIMAL(16,2) NOT NULL DEFAULT 0,
  MedicalAssistPay DECIMAL(16,2) NOT NULL DEFAULT 0,
  HospitalPartAmount DECIMAL(16,2) NOT NULL DEFAULT 0,
  OtherPay DECIMAL(16,2) NOT NULL DEFAULT 0,
  Balance DECIMAL(16,2) NOT NULL DEFAULT 0,
  updateUserID VARCHAR(20)
);

CREATE TABLE SettlementDetail (
  Hosp_Dr INT NOT NULL,
  Interface_Dr INT NOT NULL,
  MdtrtID VARCHAR(50),
  SettlementID VARCHAR(50) NOT NULL,
  AdmID VARCHAR(50),
  fund_pay_type VARCHAR(10),
  fund_pay_type_name VARCHAR(100),
  inscp_scp_amt DECIMAL(16,2) NOT NULL DEFAULT 0,
  crt_payb_lmt_amt DECIMAL(16,2) NOT NULL DEFAULT 0,
  fund_payamt DECIMAL(16,2) NOT NULL DEFAULT 0,
  setl_proc_info VARCHAR(200),
  updateUserID VARCHAR(20)
);

CREATE TABLE Dictionary (
  Hosp_Dr INT NOT NULL,
  Interface_Dr INT NOT NULL,
  Type VARCHAR(50) NOT NULL,
  Code VARCHAR(50) NOT NULL,
  Name VARCHAR(200),
  PinyinSearchCode VARCHAR(100)
);

CREATE TABLE ClearingRecord (
  Hosp_Dr INT NOT NULL,
  Interface_Dr INT NOT NULL,
  ApplyID VARCHAR(50) NOT NULL,
  OccurTime TIMESTAMP,
  ClrWay VARCHAR(10),
  ClrType VARCHAR(10),
  ClearYearMonth VARCHAR(6),
  PersonTime INT NOT NULL DEFAULT 0,
  Sumamt DECIMAL(16,2) NOT NULL DEFAULT 0,
  MedAcceptSumamt DECIMAL(16,2) NOT NULL DEFAULT 0,
  FundPay DECIMAL(16,2) NOT NULL DEFAULT 0,
  CashPay DECIMAL(16,2) NOT NULL DEFAULT 0,
  AccountPay DECIMAL(16,2) NOT NULL DEFAULT 0,
  Begndate TIMESTAMP,
  Enddate TIMESTAMP,
  OthPlcFlag INT NOT NULL DEFAULT 0,
  ValidFlag INT NOT NULL DEFAULT 1,
  Operator VARCHAR(20),
  updateUserID VARCHAR(20)
);

-- The hospital's interfaces to the centres (code 09010003).
CREATE TABLE Interface (
  ID INT NOT NULL,
  HospitalDr INT NOT NULL,
  HospitalNO VARCHAR(50),
  HospitalName VARCHAR(100),
  HospitalLevel VARCHAR(10),
  InterfaceID VARCHAR(20),
  InterfaceNO VARCHAR(20),
  CenterURL VARCHAR(200),
  AreaCode VARCHAR(10),
  DLLName VARCHAR(100)
);

-- Insurance catalogue items and the HIS item each is matched to (codes 09010037, 09010045).
CREATE TABLE Directory (
  Hosp_Dr INT NOT NULL,
  Interface_Dr INT NOT NULL,
  HisType INT NOT NULL,
  Code VARCHAR(50) NOT NULL,
  Name VARCHAR(200),
  HisCode VARCHAR(50),
  VersionNO VARCHAR(50)
);

-- Visit registrations (codes 09010044, 09010050).
CREATE TABLE Register (
  HospitalDr INT NOT NULL,
  InterfaceDr INT NOT NULL,
  AdmID VARCHAR(50),
  PatientName VARCHAR(100),
  PersonalNO VARCHAR(50),
  InsuRegID VARCHAR(50),
  RegDate TIMESTAMP,
  InsuType VARCHAR(10),
  CertificateType VARCHAR(10),
  CertificateNO VARCHAR(50),
  MedicalType VARCHAR(10),
  AttendDoctorNO VARCHAR(50),
  ChiefPhyDocName VARCHAR(50),
  AdmitDiagDesc VARCHAR(200),
  AdmitDepartmentCode VARCHAR(50),
  AdmitDepartmentName VARCHAR(100),
  AdmBed VARCHAR(20),
  MainDiagCode VARCHAR(50),
  MainDiagName VARCHAR(200),
  MainConditionDdesc VARCHAR(200),
  DiseasecCode VARCHAR(50),
  DiseasecName VARCHAR(200),
  OperationCode VARCHAR(50),
  OperationName VARCHAR(200),
  DiseasecTypeCode VARCHAR(10),
  InsuranceAreaCode VARCHAR(10),
  TreatmentAreaCode VARCHAR(10),
  RegState INT NOT NULL DEFAULT 1,
  ValidFlag INT NOT NULL DEFAULT 1,
  Type INT NOT NULL DEFAULT 1,
  CancleRegDate TIMESTAMP,
  updateUserID VARCHAR(20),
  msgid VARCHAR(40),
  OccurTime TIMESTAMP
);

-- Fee rows sent to the centre (2301) with the amounts the centre gave back (codes 09010046/47/48).
CREATE TABLE FeeDetail (
  Hosp_Dr INT NOT NULL,
  AdmID VARCHAR(50),
  MdtrtID VARCHAR(50),
  feedetl_sn VARCHAR(50) NOT NULL,
  psn_no VARCHAR(50),
  fee_ocur_time TIMESTAMP,
  med_list_codg VARCHAR(50),
  medins_list_codg VARCHAR(50),
  cnt DECIMAL(16,4) NOT NULL DEFAULT 0,
  pric DECIMAL(16,4) NOT NULL DEFAULT 0,
  det_item_fee_sumamt DECIMAL(16,2) NOT NULL DEFAULT 0,
  pric_uplmt_amt DECIMAL(16,2) NOT NULL DEFAULT 0,
  selfpay_prop DECIMAL(16,4) NOT NULL DEFAULT 0,
  fulamt_ownpay_amt DECIMAL(16,2) NOT NULL DEFAULT 0,
  overlmt_amt DECIMAL(16,2) NOT NULL DEFAULT 0,
  preselfpay_amt DECIMAL(16,2) NOT NULL DEFAULT 0,
  inscp_scp_amt DECIMAL(16,2) NOT NULL DEFAULT 0,
  chrgitm_lv VARCHAR(10),
  med_chrgitm_type VARCHAR(10),
  updateUserID VARCHAR(20),
  OccurTime TIMESTAMP
);

-- Every centre trade with its request and reply (code 09010021).
CREATE TABLE TradeLog (
  Hosp_Dr INT,
  Interface_Dr INT,
  infno VARCHAR(20),
  msgid VARCHAR(40),
  psn_no VARCHAR(50),
  infcode VARCHAR(10),
  inParam TEXT,
  outParam TEXT,
  updateUserID VARCHAR(20),
  OccurTime TIMESTAMP
);
