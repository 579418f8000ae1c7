#!/usr/bin/env bash
# Seeds the settings that point the code at the SQL Server stand-in on this machine, in Mono's
# file registry (HKLM is /etc/mono/registry for root):
#   HKLM\Software\DorbeBex\information  DBServer, Name, PassWord        (005 SqlServerConnection)
#   HKLM\SOFTWARE\DorbeBex\DeskManager  DBServer, Name, PassWord (DES)  (006 FileTranscation, 008 CTranscation)
# The DeskManager password is encrypted with 008's CDrasavelManaged and the key the code names.
#   bash tools/seed-registry.sh [server] [user] [password]     (defaults 127.0.0.1 sa sa)
set -euo pipefail
cd "$(dirname "$0")/.."
server="${1:-127.0.0.1}" user="${2:-sa}" password="${3:-sa}"
dll=008_common/bin/Debug/common.dll
[ -f "$dll" ] || dotnet build 008_common/common.csproj -nologo -v q
csharp -r:"$dll" -e "
var info = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\DorbeBex\information\");
info.SetValue(\"DBServer\", \"$server\"); info.SetValue(\"Name\", \"$user\"); info.SetValue(\"PassWord\", \"$password\"); info.Close();
var desk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\DorbeBex\DeskManager\");
desk.SetValue(\"DBServer\", \"$server\"); desk.SetValue(\"Name\", \"$user\");
desk.SetValue(\"PassWord\", CDrasavelManaged.EncryptDES(\"$password\", \"<DESKEY>\")); desk.Close();
print(\"seeded HKLM DorbeBex information and DeskManager: $server $user\");"
