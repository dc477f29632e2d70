#!/usr/bin/env bash
# The suite's setup step: starts the services the programs and tests use on this machine
# (RabbitMQ for the queues, PostgreSQL behind the SQL Server stand-in) and writes the settings
# they read. Safe to run again. Used by .ci/run and by the README's start commands.
set -euo pipefail
cd "$(dirname "$0")"

# --- Queues: System.Messaging on Mono goes to RabbitMQ (MONO_MESSAGING_PROVIDER=rabbitmq).
if ! rabbitmqctl status >/dev/null 2>&1; then
  (rabbitmq-server > /tmp/rabbitmq.log 2>&1 &)
  rabbitmqctl await_startup >/dev/null 2>&1 || { sleep 5; rabbitmqctl await_startup; }
fi

# --- Log files of 020 Engine.AddLog (026 App.config, section JalrevikConfigurations/ServicesBAM).
mkdir -p /var/log/jalrevik
# The Forms sites' DeployFolderPath (Web.config): 083's Deploy folder at an absolute path, as DeployBC's builds take it.
mkdir -p /var/lib/jalrevik/forms && ln -sfn "$(pwd)/083_JalrevikFormsBackEndSVC/Deploy" /var/lib/jalrevik/forms/Deploy

# --- SQL Server stand-in (stubs/SqlServer): PostgreSQL database "enterprise" (one schema per
# SQL Server database name), db/<Database>/*.sql loaded into schema lower(<Database>) in name order,
# then the TDS listener on 127.0.0.1:1433 (log: /tmp/sqlserver-standin.log).
if ! pg_lsclusters -h 2>/dev/null | grep -q online; then
  pg_ctlcluster 15 main start || { pg_createcluster 15 main >/dev/null 2>&1 || true; pg_ctlcluster 15 main start; }
fi
for _ in $(seq 30); do runuser -u postgres -- psql -qAtc 'SELECT 1' >/dev/null 2>&1 && break; sleep 1; done
runuser -u postgres -- psql -qAt -v ON_ERROR_STOP=1 <<'SQL' >/dev/null
SELECT 'CREATE ROLE enterprise LOGIN PASSWORD ''enterprise'''
  WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'enterprise') \gexec
SELECT 'CREATE DATABASE enterprise OWNER enterprise'
  WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = 'enterprise') \gexec
\c enterprise
-- T-SQL assigns 0/1 to bit (boolean) columns: the integer -> boolean cast also in assignments
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;
SQL
export PGPASSWORD=enterprise PGOPTIONS="-c client_min_messages=warning"
psql_db() { psql -h 127.0.0.1 -U enterprise -d enterprise -qAt -v ON_ERROR_STOP=1 "$@"; }
psql_db -f stubs/SqlServer/tsql.sql >/dev/null
# Jalrevik first: the other databases' procedures read the engine's and user manager's tables there
for dir in db/Jalrevik/ $(ls -d db/*/ | grep -vx 'db/Jalrevik/'); do
  [ -d "$dir" ] || continue
  schema=$(basename "$dir" | tr '[:upper:]' '[:lower:]')
  psql_db -c "CREATE SCHEMA IF NOT EXISTS \"$schema\"" >/dev/null
  for f in "$dir"*.sql; do
    [ -e "$f" ] || continue
    # a file that fails to load is reported and the others still load
    { echo "SET search_path TO \"$schema\", public;"; cat "$f"; } | psql_db -f - >/dev/null || echo "setup.sh: loading $f failed (see the error above)" >&2
  done
done
standin=stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll
[ -f "$standin" ] || dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -clp:ErrorsOnly
pidfile=/tmp/sqlserver-standin.pid
# a stand-in started here from an older build is restarted
if [ -f "$pidfile" ] && [ "$standin" -nt "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
  kill "$(cat "$pidfile")"; sleep 1
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null; then
  setsid dotnet "$standin" > /tmp/sqlserver-standin.log 2>&1 < /dev/null &
  echo $! > "$pidfile"
  for _ in $(seq 30); do (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.5; done
  (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null || { echo "setup.sh: SQL Server stand-in did not start, see /tmp/sqlserver-standin.log" >&2; exit 1; }
fi

# --- Connection strings: HKLM\SOFTWARE\Jalrevik Technology\Suite\DataService\<service>\CnnString,
# read by 111 ObdaTix.Engine.GetCnnString (for 135 DataHelper, 121 DatabaseHelper, 110 TalnoTec). Stored
# shielded as the code reads it, written through 114 DorteRen.ShieldData and Mono's registry (files under
# /etc/mono/registry). Every service points at the SQL Server stand-in; the database is the service's name
# (registry keys ignore case: Jalrevik = JALREVIK), except where callers write tables under one service name
# and read them under another (../shared/CONVENTIONS.md, SQL Server): Jalrevik holds the engine, session and
# user-manager tables (SSO_SECURITY, BpService, DigitalGate, ConectionString, Usuario, User, HostService, Engine,
# Log: the historic instances 120 reads are the engine's ended ones),
# Services the BAM KPI tables (Elrevio), JalrevikAnalyze the analytics copy (AnalyzeRepository, BAM). Enlist=false: Mono's SqlClient
# disposes a connection's delegated transaction when the connection closes inside a TransactionScope, so the
# scope's commit throws (022 BAM); without enlisting, each statement commits on its own. "service=Database" lines:
cnn_services="Jalrevik=Jalrevik SSO_SECURITY=Jalrevik BpService=Jalrevik DigitalGate=Jalrevik ConectionString=Jalrevik
 Usuario=Jalrevik User=Jalrevik HostService=Jalrevik Engine=Jalrevik Log=Jalrevik Services=Services Elrevio=Services
 JalrevikAnalyze=JalrevikAnalyze AnalyzeRepository=JalrevikAnalyze BAM=JalrevikAnalyze Analize=Analize
 BpBam=BpBam BpEngine=BpEngine BpRepository=BpRepository BusinessProcess=BusinessProcess eOperativosJW=eOperativosJW
 Org0001_JALREVIK_BPMSuite=Org0001_JALREVIK_BPMSuite Org0001_JALREVIK_BPMSuite_SandBox=Org0001_JALREVIK_BPMSuite_SandBox
 Org0001_JALREVIK_BRules=Org0001_JALREVIK_BRules PECTRABAM=PECTRABAM SYAService=SYAService USR_Manager=USR_Manager"
dorteren=114_JALREVIKBPMSuiteCommonDorteRen/bin/Debug/net48/JALREVIK.BPMSuite.Common.DorteRen.dll
[ -f "$dorteren" ] || dotnet build 114_JALREVIKBPMSuiteCommonDorteRen/114_JALREVIKBPMSuiteCommonDorteRen.csproj -nologo -v q -clp:ErrorsOnly
{
  for pair in $cnn_services; do
    echo "using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\Jalrevik Technology\\Suite\\DataService\\${pair%%=*}\"))"
    echo "  k.SetValue(\"CnnString\", JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData(\"Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=${pair#*=};User ID=sa;Password=sa;Enlist=false;\"));"
  done
} > /tmp/jalrevik-cnnstrings.cs
# --- The suite's service configuration file (137 EngineClass, 029 Configuration, 117): its path in
# HKLM\Software\Jalrevik Technology\Suite\Services\Configuration\ConfigFile: a copy of the file with
# @REPO@ (the paths of other files) filled in.
mkdir -p 137_JalrevikServiceConfig/bin
sed "s#@REPO@#$(pwd)#g" 137_JalrevikServiceConfig/JalrevikSvcConfig.xml > 137_JalrevikServiceConfig/bin/JalrevikSvcConfig.xml
cat >> /tmp/jalrevik-cnnstrings.cs <<CS
using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Jalrevik Technology\Suite\Services\Configuration"))
  k.SetValue("ConfigFile", "$(pwd)/137_JalrevikServiceConfig/bin/JalrevikSvcConfig.xml");
CS
# --- Web sites (sites.sh): Mono reads a site's hostingEnvironment before its own Web.config when the site
# sits at a sub-path (Login/, DigitalGate60/, ...), so the root web.config says it: bin assemblies run from
# bin, where CreateObject (072 ComApplication) finds the ProgID classes beside its caller.
f=/etc/mono/4.5/web.config
grep -q 'shadowCopyBinAssemblies' "$f" || sed -i '0,/<system.web>/s//&\n\t\t<hostingEnvironment shadowCopyBinAssemblies="false" \/>/' "$f"
# --- The user manager's settings (107's UsrSettings.xml, which service USM names too) as the login reads them
# (049 LoginHelper: Active Directory and the external login are off): its path in
# HKLM\SOFTWARE\Jalrevik Technology\Suite\UserManager\UsrSettingsPath.
usr_settings=$(pwd)/107_JalrevikUsrSettings/UsrSettings.xml
cat >> /tmp/jalrevik-cnnstrings.cs <<CS
using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Jalrevik Technology\Suite\UserManager"))
  k.SetValue("UsrSettingsPath", "$usr_settings");
CS
csharp -r:"$dorteren" /tmp/jalrevik-cnnstrings.cs

# --- IIS (stubs/WebAdministration): the web site the deployer (025) lists and deploys under, seeded in the
# stand-in's applicationHost.config when it holds none.
apphost=${APPHOST_CONFIG:-/etc/jalrevik/applicationHost.config}
if ! grep -q '<site ' "$apphost" 2>/dev/null; then
  mkdir -p "$(dirname "$apphost")" /var/www/html
  cat > "$apphost" <<'XML'
<configuration>
  <system.applicationHost>
    <applicationPools>
      <add name="DefaultAppPool" managedRuntimeVersion="v4.0" managedPipelineMode="Integrated" />
    </applicationPools>
    <sites>
      <site name="Default Web Site" id="1">
        <application path="/" applicationPool="DefaultAppPool">
          <virtualDirectory path="/" physicalPath="/var/www/html" />
        </application>
      </site>
    </sites>
  </system.applicationHost>
</configuration>
XML
fi
