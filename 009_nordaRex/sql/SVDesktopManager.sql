-- Database SVDesktopManager of the nordaRex service and the console: the tables and columns that the
-- code reads and writes (009/014 service, 005 DMS.Common, 006/008 distribution, 001/002/018 console),
-- with keys where SqlCommandBuilder needs them, and proc_deleteDMDQD, which 002
-- PlanTaskDataAccess.DeleteListingData calls to remove a computer from the list.
-- Snapshot tables DMO_*: one row per device of an inventory upload, all rows of one upload share updatedate.

create table METAOBJECTS (
  METAOBJECTS_IDN int identity(1,1) primary key,
  OBJECTNAME nvarchar(255) null,
  OBJTYPE int null,
  INVDATA int null,
  RELTBL int null,
  TBLRESET int null,
  DEF nvarchar(255) null,
  ENU nvarchar(255) null,
  DEU nvarchar(255) null,
  FRA nvarchar(255) null,
  JPN nvarchar(255) null,
  CHS nvarchar(255) null,
  PTB nvarchar(255) null,
  ESP nvarchar(255) null,
  CHT nvarchar(255) null,
  RUS nvarchar(255) null
)
create table METAATTRIBUTES (
  METAATTRIBUTES_IDN int identity(1,1) primary key,
  ATTRNAME nvarchar(255) null,
  LENGTH int null,
  DATATYPE nvarchar(255) null,
  DISPLAYMASK nvarchar(255) null,
  DEF nvarchar(255) null,
  ENU nvarchar(255) null,
  DEU nvarchar(255) null,
  FRA nvarchar(255) null,
  JPN nvarchar(255) null,
  CHS nvarchar(255) null,
  PTB nvarchar(255) null,
  ESP nvarchar(255) null,
  CHT nvarchar(255) null,
  RUS nvarchar(255) null
)
create table METAOBJRELATIONS (
  METAOBJRELATIONS_IDN int identity(1,1) primary key,
  PARENTREL_IDN int null,
  METAOBJECTS_IDN int null,
  BITMAP nvarchar(255) null
)
create table METAOBJATTRRELATIONS (
  METAOBJATTRRELATIONS_IDN int identity(1,1) primary key,
  METAATTRIBUTES_IDN int null,
  METAOBJRELATIONS_IDN int null,
  TABLENAME nvarchar(255) null,
  PARENTTABLE nvarchar(255) null,
  PKEY int null,
  DISPORDER int null,
  SCAN int null,
  ROLLUP int null,
  TRACKHIST int null,
  IDENTITYATTRIBUTE int null,
  RELATIONSHIPTYPE int null,
  REQUIREDATTR int null,
  UNIQUEATTR int null,
  SHOWINSUMMARY int null,
  DISPTYPE int null,
  ISKEY int null,
  FOREIGNRELATIONSHIP_IDN int null,
  AM_SECTIONS_IDN int null,
  INPUTMASK nvarchar(255) null
)
create table PACKAGE (
  PACKAGE_IDN nvarchar(50) not null primary key,
  TYPE int null,
  NAME nvarchar(255) null,
  DESCRIPTION nvarchar(255) null,
  PACKAGE_FILES_HASH_IDN nvarchar(255) null,
  INSTALL int null,
  COMMAND_LINE nvarchar(255) null,
  HEAL_OPTIONS int null,
  BACKGROUND int null,
  PRE_REQ_QUERY_IDN int null,
  PACKAGE_GUID nvarchar(255) null,
  LegacyApmGuid nvarchar(255) null,
  ConsoleUser_Idn nvarchar(50) null
)
create table PACKAGE_FILE (
  PACKAGE_FILE_IDN int identity(1,1) primary key,
  PACKAGE_IDN nvarchar(50) null
)
create table PACKAGE_USERIP (
  PACKAGE_USERIP_IDN int identity(1,1) primary key,
  PACKAGE_IDN nvarchar(50) null,
  PACKAGE_USER_IDN nvarchar(255) null,
  id nvarchar(50) null,
  USERIP nvarchar(255) null,
  SetStatus int null
)
create table SV_TASK (
  SV_TASK_IDN int identity(1,1) primary key,
  PACKAGE_IDN nvarchar(50) null,
  ConsoleUser_Idn nvarchar(50) null,
  TASK_STATUS int null,
  LAST_STATUS int null,
  LAST_END datetime null
)
create table SV_TASK_DIS (
  SV_TASK_IDN int null,
  IP nvarchar(255) null,
  FilePath nvarchar(255) null,
  isexecute int null,
  Enddatetime datetime null,
  comm nvarchar(255) null,
  DestPath nvarchar(255) null
)
create table ConsoleUser (
  ConsoleUser_Idn nvarchar(50) not null primary key,
  IPBound nvarchar(255) null
)
create table ConsoleUserIPBound (
  ConsoleUser_Idn nvarchar(50) not null,
  IP nvarchar(50) not null,
  primary key (ConsoleUser_Idn, IP)
)
create table ConsoleIP (
  ConsoleIP nvarchar(50) not null primary key,
  ConsoleUser_Idn nvarchar(50) null
)
create table CustomGroupComputer (
  CustomGroup_Idn nvarchar(50) not null,
  Member_Idn nvarchar(50) not null,
  primary key (CustomGroup_Idn, Member_Idn)
)
create table DMO_computer (
  id nvarchar(50) not null primary key,
  computername nvarchar(255) null,
  computerfactname nvarchar(255) null,
  computerip nvarchar(255) null,
  ostype nvarchar(255) null,
  cgroup nvarchar(255) null,
  manufacturer nvarchar(255) null,
  comment nvarchar(255) null,
  MacAddr nvarchar(255) null,
  status nvarchar(255) null,
  QueryStatus nvarchar(50) null,
  Querydate datetime null,
  IPDL nvarchar(255) null,
  IPDLOK nvarchar(255) null,
  IPDLtype nvarchar(50) null,
  IPDLWinpcap nvarchar(255) null,
  VALastScanDate nvarchar(255) null,
  SpywareLastScanDate nvarchar(255) null,
  SecurityLastScanDate nvarchar(255) null,
  UpdateLastScanDate nvarchar(255) null,
  UserDefinedLastScanDate nvarchar(255) null,
  BlockedLastScanDate nvarchar(255) null,
  HWLastScanDate nvarchar(255) null
)
create table ComputerIPMAC (
  autoid int identity(1,1) primary key,
  dlid nvarchar(255) null,
  computerid nvarchar(50) null,
  computername nvarchar(255) null,
  computerip nvarchar(255) null,
  MacAddr nvarchar(255) null,
  datatype int null,
  client int null,
  timezone nvarchar(255) null,
  interdiction int null
)
create table ComputerIPMACDL (
  autoid int identity(1,1) primary key,
  dlid nvarchar(255) null,
  computerid nvarchar(50) null,
  DBinfor int null,
  dlStatus int null
)
create table ClientChangeInfo (
  ID nvarchar(50) not null primary key,
  computerip nvarchar(255) null,
  ChangeInfo nvarchar(255) null,
  Updatetime datetime null,
  Remark nvarchar(255) null,
  Updatetime2 datetime null
)
create table SoftwareGeneral (
  SoftwareEXEName nvarchar(255) not null primary key,
  SoftwareName nvarchar(255) null
)
create table SoftwareGeneralWhite (
  SoftwareEXEName nvarchar(255) not null primary key,
  SoftwareName nvarchar(255) null
)
create table Report (
  Type nvarchar(50) not null,
  Name nvarchar(255) not null,
  primary key (Type, Name)
)
create table DESKTOOLMENUS (
  DTM_BTNKEY nvarchar(50) not null primary key,
  DTM_BTNTEXT nvarchar(255) null,
  DTM_BTNTEXTENU nvarchar(255) null
)
create table DMO_CDAndDVDinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  deviceid nvarchar(255) null,
  updatedate datetime null,
  caption nvarchar(255) null,
  id nvarchar(50) null,
  mediatype nvarchar(255) null,
  name nvarchar(255) null,
  manufacturer nvarchar(255) null,
  comment nvarchar(255) null
)
create table DMO_Codecs (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  Codecs_Id nvarchar(255) null,
  Description nvarchar(255) null,
  FileSize nvarchar(255) null,
  FileType nvarchar(255) null,
  CodecGroup nvarchar(255) null,
  Manufacturer nvarchar(255) null,
  CodecName nvarchar(255) null,
  version nvarchar(255) null,
  FileName nvarchar(255) null,
  Extension nvarchar(255) null,
  updatedate datetime null
)
create table DMO_KernalDrivers (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  name nvarchar(255) null,
  status nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_ODBCDrivers (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  name nvarchar(255) null,
  status nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_OperatingSystemInfo (
  autoid int identity(1,1) primary key,
  Computerid nvarchar(50) null,
  name nvarchar(255) null,
  bootdevice nvarchar(255) null,
  buildnumber nvarchar(255) null,
  buildtype nvarchar(255) null,
  codeset nvarchar(255) null,
  countrycode nvarchar(255) null,
  csdversion nvarchar(255) null,
  csname nvarchar(255) null,
  description nvarchar(255) null,
  encryptionlevel nvarchar(255) null,
  freephysicalmemory nvarchar(255) null,
  freespaceinpagingfiles nvarchar(255) null,
  freevirtualmemory nvarchar(255) null,
  largesystemcache nvarchar(255) null,
  localdatetime nvarchar(255) null,
  locale nvarchar(255) null,
  InstallDate nvarchar(255) null,
  LastBootUpTime nvarchar(255) null,
  manufacturer nvarchar(255) null,
  maxnumberofprocesses nvarchar(255) null,
  maxprocessmemorysize nvarchar(255) null,
  numberoflicenseusers nvarchar(255) null,
  numberofprocesses nvarchar(255) null,
  numberofusers nvarchar(255) null,
  organization nvarchar(255) null,
  oslanguage nvarchar(255) null,
  osproductsuite nvarchar(255) null,
  ostype nvarchar(255) null,
  othertypedescription nvarchar(255) null,
  plusproductid nvarchar(255) null,
  plusproductnumber nvarchar(255) null,
  cprimary nvarchar(255) null,
  producttype nvarchar(255) null,
  quantumlength nvarchar(255) null,
  quantumtype nvarchar(255) null,
  registereduser nvarchar(255) null,
  serialnumber nvarchar(255) null,
  servicepackmajorversion nvarchar(255) null,
  servicepackminorversion nvarchar(255) null,
  sizestoredinpagingfiles nvarchar(255) null,
  status nvarchar(255) null,
  suitemask nvarchar(255) null,
  systemdevice nvarchar(255) null,
  systemdirectory nvarchar(255) null,
  systemdrive nvarchar(255) null,
  totalswapspacesize nvarchar(255) null,
  totalvisiblememorysize nvarchar(255) null,
  version nvarchar(255) null,
  windowsdirectory nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_biosinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  name nvarchar(255) null,
  manufacturer nvarchar(255) null,
  currentlanguage nvarchar(255) null,
  serialnumber nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_businfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  bustype nvarchar(255) null,
  deviceid nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_desktopmonitorinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  bandwidth nvarchar(255) null,
  caption nvarchar(255) null,
  description nvarchar(255) null,
  deviceid nvarchar(255) null,
  displaytype nvarchar(255) null,
  installdate nvarchar(255) null,
  islocked nvarchar(255) null,
  monitormanufacturer nvarchar(255) null,
  monitortype nvarchar(255) null,
  name nvarchar(255) null,
  pixelsperxlogicalinch nvarchar(255) null,
  pixelsperylogicalinch nvarchar(255) null,
  screenheight nvarchar(255) null,
  screenwidth nvarchar(255) null,
  status nvarchar(255) null,
  systemname nvarchar(255) null,
  updatedate datetime null
)
create table DMO_diskdriveinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  bytespersector nvarchar(255) null,
  caption nvarchar(255) null,
  deviceid nvarchar(255) null,
  interfacetype nvarchar(255) null,
  manufacturer nvarchar(255) null,
  mediatype nvarchar(255) null,
  model nvarchar(255) null,
  name nvarchar(255) null,
  scsibus nvarchar(255) null,
  sectorspertrack nvarchar(255) null,
  signature nvarchar(255) null,
  csize nvarchar(255) null,
  totalcylinders nvarchar(255) null,
  totalheads nvarchar(255) null,
  totalsectors nvarchar(255) null,
  totaltracks nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_floppydriveinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  caption nvarchar(255) null,
  compressionmethod nvarchar(255) null,
  defaultblocksize nvarchar(255) null,
  description nvarchar(255) null,
  deviceid nvarchar(255) null,
  manufacturer nvarchar(255) null,
  maxblocksize nvarchar(255) null,
  maxmediasize nvarchar(255) null,
  minblocksize nvarchar(255) null,
  name nvarchar(255) null,
  status nvarchar(255) null,
  statusinfo nvarchar(255) null,
  systemname nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_idecontrollerinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  name nvarchar(255) null,
  caption nvarchar(255) null,
  manufacturer nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_keyboardinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  name nvarchar(255) null,
  caption nvarchar(255) null,
  description nvarchar(255) null,
  status nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_memorydeviceinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  deviceid nvarchar(255) null,
  startingaddress nvarchar(255) null,
  endingaddress nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_motherboarddeviceinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  caption nvarchar(255) null,
  deviceid nvarchar(255) null,
  primarybustype nvarchar(255) null,
  secondarybustype nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_mouseinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  caption nvarchar(255) null,
  deviceid nvarchar(255) null,
  name nvarchar(255) null,
  deviceinterface nvarchar(255) null,
  doublespeedthreshold nvarchar(255) null,
  hardwaretype nvarchar(255) null,
  inffilename nvarchar(255) null,
  infsection nvarchar(255) null,
  datetime nvarchar(255) null,
  manufacturer nvarchar(255) null,
  pointingtype nvarchar(255) null,
  quadspeedthreshold nvarchar(255) null,
  samplerate nvarchar(255) null,
  status nvarchar(255) null,
  statusinfo nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_netadapterinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  deviceid nvarchar(255) null,
  adaptertype nvarchar(255) null,
  cindex nvarchar(255) null,
  caption nvarchar(255) null,
  description nvarchar(255) null,
  manufacturer nvarchar(255) null,
  macaddress nvarchar(255) null,
  productname nvarchar(255) null,
  name nvarchar(255) null,
  servicename nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_parallelportinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  deviceid nvarchar(255) null,
  name nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_physicalmemoryinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  tag nvarchar(255) null,
  capacity nvarchar(255) null,
  datawidth nvarchar(255) null,
  devicelocator nvarchar(255) null,
  formfactor nvarchar(255) null,
  memorytype nvarchar(255) null,
  speed nvarchar(255) null,
  totalwidth nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_printerinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  deviceid nvarchar(255) null,
  caption nvarchar(255) null,
  drivername nvarchar(255) null,
  name nvarchar(255) null,
  portname nvarchar(255) null,
  printerjobdatatype nvarchar(255) null,
  printprocessor nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_processorinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  manufacturer nvarchar(255) null,
  clockspeed nvarchar(255) null,
  model nvarchar(255) null,
  name nvarchar(255) null,
  processorid nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_serialportinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  deviceid nvarchar(255) null,
  caption nvarchar(255) null,
  maxbaudrate nvarchar(255) null,
  name nvarchar(255) null,
  pnpdeviceid nvarchar(255) null,
  providertype nvarchar(255) null,
  status nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_servicesInfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  ServicesId nvarchar(255) null,
  Name nvarchar(255) null,
  status nvarchar(255) null,
  updatedate datetime null
)
create table DMO_softchangehis (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  version nvarchar(255) null,
  productid nvarchar(255) null,
  publish nvarchar(255) null,
  name nvarchar(255) null,
  registercompany nvarchar(255) null,
  registeruser nvarchar(255) null,
  installdate nvarchar(255) null,
  uninstallstring nvarchar(255) null,
  clanguage nvarchar(255) null,
  installlocation nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null,
  changetype nvarchar(255) null,
  changedate datetime null
)
create table DMO_softwaresuiteinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  version nvarchar(255) null,
  productid nvarchar(255) null,
  publish nvarchar(255) null,
  name nvarchar(255) null,
  installdate nvarchar(255) null,
  uninstallstring nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_sounddeviceinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  deviceid nvarchar(255) null,
  updatedate datetime null,
  caption nvarchar(255) null,
  manufacturer nvarchar(255) null,
  name nvarchar(255) null,
  comment nvarchar(255) null
)
create table DMO_systemslotinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  tag nvarchar(255) null,
  caption nvarchar(255) null,
  slotdesignation nvarchar(255) null,
  status nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_usbcontrollerinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  name nvarchar(255) null,
  caption nvarchar(255) null,
  manufacturer nvarchar(255) null,
  status nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
create table DMO_videocontrollerinfo (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  adaptercompatible nvarchar(255) null,
  adapterdactype nvarchar(255) null,
  adapterram nvarchar(255) null,
  caption nvarchar(255) null,
  colortableentries nvarchar(255) null,
  currentbitsperpixel nvarchar(255) null,
  currenthorizontalresolution nvarchar(255) null,
  currentnumberofcolors nvarchar(255) null,
  currentnumberofcolumns nvarchar(255) null,
  currentnumberofrows nvarchar(255) null,
  currentrefreshrate nvarchar(255) null,
  currentscanmode nvarchar(255) null,
  currentverticalresolution nvarchar(255) null,
  description nvarchar(255) null,
  deviceid nvarchar(255) null,
  devicespecificpens nvarchar(255) null,
  driverdate nvarchar(255) null,
  driverversion nvarchar(255) null,
  ICMintent nvarchar(255) null,
  ICMMethod nvarchar(255) null,
  inffilename nvarchar(255) null,
  infsection nvarchar(255) null,
  installdate nvarchar(255) null,
  installdisplaydrivers nvarchar(255) null,
  maxmemorysupported nvarchar(255) null,
  maxnumcontrolled nvarchar(255) null,
  maxrefreshrate nvarchar(255) null,
  minrefreshrate nvarchar(255) null,
  name nvarchar(255) null,
  numberofcolorplanes nvarchar(255) null,
  numberofvideopages nvarchar(255) null,
  status nvarchar(255) null,
  systemname nvarchar(255) null,
  systempaletteentries nvarchar(255) null,
  timeoflastreset nvarchar(255) null,
  videoarchitecture nvarchar(255) null,
  videomemorytype nvarchar(255) null,
  videomode nvarchar(255) null,
  videomodedescription nvarchar(255) null,
  videoprocessor nvarchar(255) null,
  updatedate datetime null
)
create table DMO_KernalHis (
  autoid int identity(1,1) primary key,
  computerid nvarchar(50) null,
  name nvarchar(255) null,
  status nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null,
  changetype nvarchar(255) null,
  changedate datetime null
)
-- the previous snapshot, copied with insert .. select * for comparison
create table DMO_KernalDrivers_tmp (
  autoid int null,
  computerid nvarchar(50) null,
  name nvarchar(255) null,
  status nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
-- the previous snapshot, copied with insert .. select * for comparison
create table DMO_softwaresuiteinfo_tmp (
  autoid int null,
  computerid nvarchar(50) null,
  version nvarchar(255) null,
  productid nvarchar(255) null,
  publish nvarchar(255) null,
  name nvarchar(255) null,
  installdate nvarchar(255) null,
  uninstallstring nvarchar(255) null,
  comment nvarchar(255) null,
  updatedate datetime null
)
GO
create procedure proc_deleteDMDQD @scomputerid varchar(50)
as
delete from DMO_CDAndDVDinfo where computerid = @scomputerid
delete from DMO_Codecs where computerid = @scomputerid
delete from DMO_KernalDrivers where computerid = @scomputerid
delete from DMO_ODBCDrivers where computerid = @scomputerid
delete from DMO_OperatingSystemInfo where computerid = @scomputerid
delete from DMO_biosinfo where computerid = @scomputerid
delete from DMO_businfo where computerid = @scomputerid
delete from DMO_desktopmonitorinfo where computerid = @scomputerid
delete from DMO_diskdriveinfo where computerid = @scomputerid
delete from DMO_floppydriveinfo where computerid = @scomputerid
delete from DMO_idecontrollerinfo where computerid = @scomputerid
delete from DMO_keyboardinfo where computerid = @scomputerid
delete from DMO_memorydeviceinfo where computerid = @scomputerid
delete from DMO_motherboarddeviceinfo where computerid = @scomputerid
delete from DMO_mouseinfo where computerid = @scomputerid
delete from DMO_netadapterinfo where computerid = @scomputerid
delete from DMO_parallelportinfo where computerid = @scomputerid
delete from DMO_physicalmemoryinfo where computerid = @scomputerid
delete from DMO_printerinfo where computerid = @scomputerid
delete from DMO_processorinfo where computerid = @scomputerid
delete from DMO_serialportinfo where computerid = @scomputerid
delete from DMO_servicesInfo where computerid = @scomputerid
delete from DMO_softchangehis where computerid = @scomputerid
delete from DMO_softwaresuiteinfo where computerid = @scomputerid
delete from DMO_sounddeviceinfo where computerid = @scomputerid
delete from DMO_systemslotinfo where computerid = @scomputerid
delete from DMO_usbcontrollerinfo where computerid = @scomputerid
delete from DMO_videocontrollerinfo where computerid = @scomputerid
delete from DMO_KernalHis where computerid = @scomputerid
delete from ComputerIPMAC where computerid = @scomputerid
delete from ComputerIPMACDL where computerid = @scomputerid
delete from DMO_computer where id = @scomputerid
GO
