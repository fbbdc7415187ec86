-- Stand-in seed for the hospital's insurance platform (MedInsu_Tables.*) and the HIS (His* tables): small made-up
-- data, loaded by Program.cs on every start. Hospital Dr 55; interfaces 1 (110100) and 2 (120100).

CREATE TABLE HisAdmission (
  AdmID TEXT PRIMARY KEY, AdmType TEXT, BillID TEXT, PatName TEXT, CertNO TEXT,
  atddr_no TEXT, chfpdr_name TEXT, adm_dept_codg TEXT, adm_dept_name TEXT, adm_bed TEXT, coner_name TEXT, tel TEXT,
  begntime TEXT, ipt_no TEXT, medrcdno TEXT, adm_diag_dscr TEXT, main_cond_dscr TEXT, fpsc_no TEXT, matn_type TEXT,
  birctrl_type TEXT, latechb_flag TEXT, geso_val TEXT, fetts TEXT, fetus_cnt TEXT, pret_flag TEXT,
  birctrl_matn_date TEXT, dise_type_code TEXT,
  InsuMdtrtID TEXT, InsuInterfaceDr TEXT, InsuBillID TEXT, InsuRegState INT NOT NULL DEFAULT 0, InsuRegTime TEXT);
CREATE TABLE HisDiagnosis (
  AdmID TEXT, diaTypeCode TEXT, diag_type TEXT, maindiag_flag TEXT, diag_srt_no INT, diag_code TEXT, diag_name TEXT,
  diag_dept TEXT, dise_dor_no TEXT, dise_dor_name TEXT, diag_time TEXT, vali_flag TEXT);
CREATE TABLE HisFee (
  AdmID TEXT, billID TEXT, recordID TEXT, hisItemCode TEXT, hisItemName TEXT, qty REAL, price REAL, amount REAL,
  deptCode TEXT, deptName TEXT, drCode TEXT, drName TEXT, occurTime TEXT);

INSERT INTO HisAdmission (AdmID, AdmType, BillID, PatName, CertNO, atddr_no, chfpdr_name, adm_dept_codg, adm_dept_name,
  adm_bed, coner_name, tel, begntime, ipt_no, medrcdno, adm_diag_dscr, main_cond_dscr, fpsc_no, matn_type,
  birctrl_type, latechb_flag, geso_val, fetts, fetus_cnt, pret_flag, birctrl_matn_date, dise_type_code) VALUES
 ('1001', 'I', 'B1001', '张三', '110101199001011234', 'D001', '王医生', 'A03', '呼吸内科', '12', '张大山', '13800000001',
  strftime('%Y-%m-%d 08:30:00', 'now', 'localtime', '-3 days'), 'ZY1001', 'BA1001', '发热咳嗽三天', '病情一般',
  '', '', '', '0', '0', '0', '0', '0', '', '1'),
 ('1002', 'I', 'B1002', '李四', '110101198502025678', 'D002', '赵医生', 'A05', '心血管内科', '07', '李小梅', '13800000002',
  strftime('%Y-%m-%d 10:00:00', 'now', 'localtime', '-2 days'), 'ZY1002', 'BA1002', '胸闷气短', '病情平稳',
  '', '', '', '0', '0', '0', '0', '0', '', '1'),
 ('1003', 'I', 'B1003', '张三', '110101199001011234', 'D001', '王医生', 'A03', '呼吸内科', '15', '张大山', '13800000001',
  strftime('%Y-%m-%d 14:00:00', 'now', 'localtime', '-1 days'), 'ZY1003', 'BA1003', '腹痛', '病情一般',
  '', '', '', '0', '0', '0', '0', '0', '', '1'),
 ('2001', 'O', 'B2001', '张三', '110101199001011234', 'D003', '钱医生', 'B01', '普通内科门诊', '', '', '13800000001',
  strftime('%Y-%m-%d 09:00:00', 'now', 'localtime'), '', 'MZ2001', '咽痛', '', '', '', '', '0', '0', '0', '0', '0', '', '1');

INSERT INTO HisDiagnosis VALUES
 ('1001', 'OPD', '1', '1', 1, 'J06.900', '急性上呼吸道感染', 'B01', 'D003', '钱医生', strftime('%Y-%m-%d 08:00:00', 'now', 'localtime', '-3 days'), '1'),
 ('1001', 'ADD', '1', '1', 1, 'J18.900', '肺炎', 'A03', 'D001', '王医生', strftime('%Y-%m-%d 08:40:00', 'now', 'localtime', '-3 days'), '1'),
 ('1001', 'ADD', '2', '0', 2, 'I10.x00', '高血压', 'A03', 'D001', '王医生', strftime('%Y-%m-%d 08:40:00', 'now', 'localtime', '-3 days'), '1'),
 ('1001', 'DIS', '1', '1', 1, 'J18.000', '支气管肺炎', 'A03', 'D001', '王医生', strftime('%Y-%m-%d 09:00:00', 'now', 'localtime'), '1'),
 ('1001', 'DIS', '2', '0', 2, 'I10.x00', '高血压', 'A03', 'D001', '王医生', strftime('%Y-%m-%d 09:00:00', 'now', 'localtime'), '1'),
 ('1002', 'OPD', '1', '1', 1, 'R07.400', '胸痛', 'B01', 'D003', '钱医生', strftime('%Y-%m-%d 09:30:00', 'now', 'localtime', '-2 days'), '1'),
 ('1002', 'ADD', '1', '1', 1, 'I20.000', '不稳定型心绞痛', 'A05', 'D002', '赵医生', strftime('%Y-%m-%d 10:10:00', 'now', 'localtime', '-2 days'), '1'),
 ('1002', 'ADD', '3', '0', 2, 'I25.103', '冠状动脉粥样硬化性心脏病', 'A05', 'D002', '赵医生', strftime('%Y-%m-%d 10:10:00', 'now', 'localtime', '-2 days'), '1'),
 ('1003', 'OPD', '1', '1', 1, 'K29.700', '胃炎', 'B01', 'D003', '钱医生', strftime('%Y-%m-%d 13:30:00', 'now', 'localtime', '-1 days'), '1'),
 ('2001', 'OPD', '1', '1', 1, 'J02.900', '急性咽炎', 'B01', 'D003', '钱医生', strftime('%Y-%m-%d 09:10:00', 'now', 'localtime'), '1');

-- Fees: admission 1001 has 56 rows (two 2301 batches), 1002 and 2001 a few each.
WITH item(n, code, name, price) AS (VALUES
  (0, 'Y0001', '阿莫西林胶囊', 12.5), (1, 'Y0002', '复方甘草片', 3.2), (2, 'Y0003', '氯化钠注射液', 4.8),
  (3, 'F0001', '普通床位费', 30.0), (4, 'F0002', '血常规检查', 25.0), (5, 'C0001', '一次性输液器', 2.5),
  (6, 'F0003', '诊查费', 10.0)),
 seq(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM seq WHERE i < 56),
 rows(AdmID, bill, i, dept, deptName, dr, drName, start) AS (
  SELECT '1001', 'B1001', i, 'A03', '呼吸内科', 'D001', '王医生', '-3 days' FROM seq
  UNION ALL SELECT '1002', 'B1002', i, 'A05', '心血管内科', 'D002', '赵医生', '-2 days' FROM seq WHERE i <= 6
  UNION ALL SELECT '2001', 'B2001', i, 'B01', '普通内科门诊', 'D003', '钱医生', '0 days' FROM seq WHERE i <= 3)
INSERT INTO HisFee
SELECT r.AdmID, r.bill, r.AdmID || '-' || printf('%03d', r.i), t.code, t.name, 1 + r.i % 3, t.price,
       round((1 + r.i % 3) * t.price, 2), r.dept, r.deptName, r.dr, r.drName,
       strftime('%Y-%m-%d %H:%M:%S', 'now', 'localtime', 'start of day', r.start, '+9 hours', '+' || r.i || ' minutes')
FROM rows r JOIN item t ON t.n = r.i % 7;

INSERT INTO MedInsu_Tables.Interface VALUES
 (1, 55, 'H11010100001', '测试医院', '3', '1', '110100', 'http://127.0.0.1:18086/center', '110100', 'SolbeRix.dll'),
 (2, 55, 'H11010100001', '测试医院', '3', '2', '120100', 'http://127.0.0.1:18086/center', '120100', 'SolbeRix.dll');

WITH d(Type, Code, Name, py) AS (VALUES
  ('insutype', '310', '职工基本医疗保险', 'ZGJBYLBX'), ('insutype', '320', '公务员医疗补助', 'GWYYLBZ'),
  ('insutype', '330', '大额医疗费用补助', 'DEYLFYBZ'), ('insutype', '390', '城乡居民基本医疗保险', 'CXJMJBYLBX'),
  ('insutype', '392', '城乡居民大病医疗保险', 'CXJMDBYLBX'),
  ('med_type', '11', '普通门诊', 'PTMZ'), ('med_type', '12', '门诊挂号', 'MZGH'), ('med_type', '14', '门诊慢特病', 'MZMTB'),
  ('med_type', '21', '普通住院', 'PTZY'), ('med_type', '41', '定点药店购药', 'DDYDGY'),
  ('psn_setlway', '01', '按项目结算', 'AXMJS'), ('psn_setlway', '02', '按定额结算', 'ADEJS'),
  ('clr_type', '11', '门诊', 'MZ'), ('clr_type', '21', '住院', 'ZY'), ('clr_type', '41', '定点药店', 'DDYD'),
  ('clr_way', '1', '按项目', 'AXM'), ('clr_way', '2', '单病种', 'DBZ'), ('clr_way', '3', '按病种分值', 'ABZFZ'),
  ('clr_way', '4', '疾病诊断相关分组', 'JBZDXGFZ'), ('clr_way', '5', '按床日', 'ACR'), ('clr_way', '6', '按人头', 'ART'),
  ('psn_type', '1101', '在职职工', 'ZZZG'), ('psn_type', '1201', '退休人员', 'TXRY'), ('psn_type', '1501', '城乡居民', 'CXJM'),
  ('mdtrt_cert_type', '01', '医保电子凭证', 'YBDZPZ'), ('mdtrt_cert_type', '02', '居民身份证', 'JMSFZ'),
  ('mdtrt_cert_type', '03', '社会保障卡', 'SHBZK'), ('psn_cert_type', '01', '居民身份证', 'JMSFZ'),
  ('gend', '1', '男', 'N'), ('gend', '2', '女', 'N'), ('naty', '01', '汉族', 'HZ'),
  ('diag_type', '1', '西医主要诊断', 'XYZYZD'), ('diag_type', '2', '西医其他诊断', 'XYQTZD'),
  ('diag_type', '3', '中医主病诊断', 'ZYZBZD'), ('diag_type', '4', '中医主证诊断', 'ZYZZZD'))
INSERT INTO MedInsu_Tables.Dictionary SELECT 55, i.ID, d.Type, d.Code, d.Name, d.py FROM d, MedInsu_Tables.Interface i;

-- HisType 1 drugs (1301), 2 medical services (1305), 3 consumables (1306).
WITH c(HisType, Code, Name, HisCode) AS (VALUES
  (1, 'XJ01CAA040A001010100001', '阿莫西林胶囊', 'Y0001'), (1, 'ZA01BAF0101010100002', '复方甘草片', 'Y0002'),
  (1, 'XB05BBA224B002010100003', '氯化钠注射液', 'Y0003'), (2, '001103000010000', '普通病房床位费', 'F0001'),
  (2, '250101001000000', '血细胞分析', 'F0002'), (2, '001102000010000', '门诊诊查费', 'F0003'),
  (3, 'C14010101000000000001', '一次性使用输液器', 'C0001'))
INSERT INTO MedInsu_Tables.Directory SELECT 55, i.ID, c.HisType, c.Code, c.Name, c.HisCode, '20250101001'
FROM c, MedInsu_Tables.Interface i;

-- Earlier settlements. SETL-SEED-0001 (today, interface 2) is the main settlement of a mutual-aid payment;
-- 0002..0005 (last month, interface 1) feed the clearing and other-place screens; 0005 reverses 0004;
-- 0006 and 0007 (last month, interface 1, insured places 519900 and 510000) feed the clearing screen's reconciliation.
INSERT INTO MedInsu_Tables.Settlement (Hosp_Dr, Interface_Dr, InterfaceDr, Adm_Dr, AdmID, admType, BillID, RecordID,
  SettlementID, MdtrtID, OrganSettlementID, PersonnelNO, PatientName, CertificateType, CertificateNO, MdtrtCertType,
  Gender, Nation, BirthDay, Age, PersonType, InsuranceType, insutype, MedicalType, ClearingType, clr_type, ClearingWay,
  ClearingOrgan, insuplc_admdvs, OccurTime, SettlementTime, BillType, ValidFlag, msgid, MainSettlementIDOfMutualAid,
  MutualAidFlag, Sumamt, FundPaySumamt, AccountPaySumamt, PersonCashPay, PersonPaySumamt, InPolicyRangeAmount,
  HealthInsurancePay, HealthInsuranceRatio, Balance, updateUserID)
WITH s(adm, typ, setl, mdtrt, psn, name, certno, gend, brdy, age, psntype, insu, med, clr, admdvs, dr, t, bill, valid,
       main, flag, sumamt, fund, acct, cash, balc) AS (VALUES
  ('0901', '1', 'SETL-SEED-0001', 'MDTRT-SEED-0001', '11000000000000000001', '张三', '110101199001011234', '1',
   '1990-01-01', 35, '1101', '310', '11', '11', '110100', 2,
   strftime('%Y-%m-%d 09:30:00', 'now', 'localtime'), 1, 1, 'SETL-SEED-0001', 1, 300.00, 180.00, 100.00, 20.00, 900.00),
  ('0902', '2', 'SETL-SEED-0002', 'MDTRT-SEED-0002', '11000000000000000001', '张三', '110101199001011234', '1',
   '1990-01-01', 35, '1101', '310', '21', '21', '110100', 1,
   strftime('%Y-%m-%d 10:00:00', 'now', 'localtime', 'start of month', '-1 month', '+9 days'), 1, 1, '', 0,
   1200.00, 840.00, 300.00, 60.00, 1000.00),
  ('0903', '2', 'SETL-SEED-0003', 'MDTRT-SEED-0003', '11000000000000000002', '李四', '110101198502025678', '1',
   '1985-02-02', 40, '1501', '390', '21', '21', '120100', 1,
   strftime('%Y-%m-%d 15:20:00', 'now', 'localtime', 'start of month', '-1 month', '+11 days'), 1, 1, '', 0,
   800.00, 480.00, 200.00, 120.00, 200.00),
  ('0904', '1', 'SETL-SEED-0004', 'MDTRT-SEED-0004', '11000000000000000002', '李四', '110101198502025678', '1',
   '1985-02-02', 40, '1501', '390', '11', '11', '120100', 1,
   strftime('%Y-%m-%d 11:00:00', 'now', 'localtime', 'start of month', '-1 month', '+14 days'), 1, -1, '', 0,
   150.00, 90.00, 0.00, 60.00, 200.00),
  ('0904', '1', 'SETL-SEED-0005', 'MDTRT-SEED-0004', '11000000000000000002', '李四', '110101198502025678', '1',
   '1985-02-02', 40, '1501', '390', '11', '11', '120100', 1,
   strftime('%Y-%m-%d 11:30:00', 'now', 'localtime', 'start of month', '-1 month', '+14 days'), -1, -1, '', 0,
   150.00, 90.00, 0.00, 60.00, 200.00),
  ('0906', '2', 'SETL-SEED-0006', 'MDTRT-SEED-0006', '11000000000000000003', '王五', '510101198803033456', '1',
   '1988-03-03', 38, '1101', '310', '21', '21', '519900', 1,
   strftime('%Y-%m-%d 14:00:00', 'now', 'localtime', 'start of month', '-1 month', '+4 days'), 1, 1, '', 0,
   1800.00, 1350.00, 360.00, 90.00, 640.00),
  ('0907', '1', 'SETL-SEED-0007', 'MDTRT-SEED-0007', '11000000000000000003', '王五', '510101198803033456', '1',
   '1988-03-03', 38, '1101', '310', '11', '11', '510000', 1,
   strftime('%Y-%m-%d 09:15:00', 'now', 'localtime', 'start of month', '-1 month', '+19 days'), 1, 1, '', 0,
   260.00, 180.00, 60.00, 20.00, 540.00))
SELECT 55, dr, dr, adm, adm, typ, 'B' || adm, '', setl, mdtrt, 'H11010100001' || substr(setl, -4), psn, name, '01',
  certno, '02', gend, '01', brdy, age, psntype, insu, insu, med, clr, clr, '1', admdvs, admdvs, t, t, bill, valid,
  'H11010100001' || strftime('%Y%m%d%H%M%S0000', t), main, flag, sumamt, fund, acct, cash, acct + cash, fund + acct,
  fund, round(fund / sumamt, 4), balc, '0'
FROM s;
