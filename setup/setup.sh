#!/usr/bin/env bash
# Creates the databases the programs open (eForms, Cold, licence, certificate API, PowerBI, DocSearch) on the local
# MariaDB, a user for them, and loads the schema files: setup/schema/<database>*.sql goes into <database>.
# Then writes the registry settings (Mono registry emulation) the JalvaTec programs read at start.
set -eu
cd "$(dirname "$0")"
DB_USER=${DB_USER:-backend}
DB_PASSWORD=${DB_PASSWORD:-backend}
for db in eforms cold licence certificado powerbi docsearch; do
  mysql -uroot -e "CREATE DATABASE IF NOT EXISTS $db CHARACTER SET utf8mb4"
done
mysql -uroot -e "CREATE USER IF NOT EXISTS '$DB_USER'@'localhost' IDENTIFIED BY '$DB_PASSWORD';
CREATE USER IF NOT EXISTS '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$DB_PASSWORD';
GRANT ALL ON *.* TO '$DB_USER'@'localhost'; GRANT ALL ON *.* TO '$DB_USER'@'127.0.0.1'; FLUSH PRIVILEGES;"
for f in schema/*.sql; do
  [ -e "$f" ] || continue
  db=$(basename "$f" .sql); db=${db%%_*}
  mysql -uroot "$db" < "$f"
done
# The settings the JalvaTec programs read at start, in Mono's registry emulation (HKLM). The connection string is
# kept as plain text: DatabaseContext takes the raw value when it does not decrypt.
WORK=${EFORMS_WORK:-/var/lib/eforms}
mkdir -p "$WORK"
# Mono's csharp now and then dies at exit in its timer thread after the script has run; the writes are idempotent,
# so a run that fails is tried again.
csx() { csharp "$@" || csharp "$@" || csharp "$@"; }
csx -e "
var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\\JalvaTec\\eForms\\Connector\");
key.SetValue(\"Provider\", \"6\");
key.SetValue(\"ConnectionString\", \"Server=127.0.0.1;Port=3306;Database=eforms;Uid=$DB_USER;Pwd=$DB_PASSWORD;SslMode=Disabled\");
key.SetValue(\"PathWorkFolder\", \"$WORK\");
Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\\JalvaTec\\eForms\\Forms\").SetValue(\"PathWorkFolder\", \"$WORK\");
"
# The Connector's install location (HKLM ...\Uninstall\JalvaTec eForms Connector, InstallLocation): the engine loads its
# XSDs from <InstallLocation>\Connector\Connector Service\schemas, here the Connector host's build folder.
mkdir -p "$WORK/install/Connector"
ln -sfn "$(cd .. && pwd)/069_JalvaTec/Service/bin/Debug/net48" "$WORK/install/Connector/Connector Service"
# The entry documents service loads its XSDs from <InstallLocation>\Connector\Entry Documents Service\schemas: the engine
# services host's build folder.
ln -sfn "$(cd .. && pwd)/069_JalvaTec/EngineServices/bin/Debug/net48" "$WORK/install/Connector/Entry Documents Service"
csx -e "
Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\JalvaTec eForms Connector\").SetValue(\"InstallLocation\", \"$WORK/install\");
"
# The licence client's settings (HKLM SOFTWARE\JalvaTec\License), stored encrypted the way 077's RegistryUtil reads
# them: the local "licence" database and the licence server stand-in. Written once 077 is built (run this again then).
LIC=../077_JalvaTecLicenseUtil/bin/Debug/net48/JalvaTec.License.Util.dll
if [ -e "$LIC" ]; then
csx -r:"$LIC" -e "
var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\JalvaTec\\License\");
key.SetValue(\"ConnectionString\", JalvaTec.License.Util.Encryption.Encrypt(\"ENCRYPTION_KEY_PLACEHOLDER\", \"Server=127.0.0.1;Port=3306;Database=licence;Uid=$DB_USER;Pwd=$DB_PASSWORD;SslMode=Disabled\"));
key.SetValue(\"Provider\", \"7\");
key.SetValue(\"ServerURL\", JalvaTec.License.Util.Encryption.Encrypt(\"ENCRYPTION_KEY_PLACEHOLDER\", \"${LICENSE_SERVER_URL:-http://127.0.0.1:59796/}WebServer.asmx\"));
"
fi
# The Cold archive's settings (HKLM Software\JalvaTec\eForms\Cold): the work folder ColdWebService (042) writes the
# Document_* request files into and the Cold service (059) archives from, its commit block, the PDF work folders of
# eColdWeb (009), and the solution version the Cold service logs at start (Connector\Version): the file version the build
# stamps on JalvaTec.eForms.Services.dll (1.0.0.0: the projects set no version), which the MigrationTool (088) checks it against.
mkdir -p "$WORK/cold/pdf" "$WORK/cold/forms"
# Ghostscript for the archive viewer's and ColdWebService's PDFs: the console stand-in over Debian's gs.
GSLIB=$(cd ../stubs/Ghostscript && pwd)
csx -e "
var cold = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\\JalvaTec\\eForms\\Cold\");
cold.SetValue(\"FileSaveDirectory\", \"$WORK/cold/\");
cold.SetValue(\"CommitBlock\", \"100\");
cold.SetValue(\"PDFWorkFolder\", \"$WORK/cold/pdf/\");
cold.SetValue(\"PDFFormWorkFolder\", \"$WORK/cold/forms/\");
Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\\JalvaTec\\eForms\\gslib\").SetValue(\"gs_path\", \"$GSLIB\");
Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\\JalvaTec\\eForms\\Connector\").SetValue(\"Version\", \"${EFORMS_VERSION:-1.0.0.0}\");
"
# The certificate settings (TBPARAMETERS type 16) as the console's general settings screen saves them with only the
# certificate API's address given (no expiry alerts: no account, an empty recipient list), so the engines and the web
# apps find the certificate API (074's start) and the B2B service's certificate check runs; a saved row is kept.
CERT_API_URL=${CERT_API_URL:-http://127.0.0.1:5080/}
mysql -uroot eforms -e "INSERT INTO TBPARAMETERS (PARAMETERSXML, TYPE) SELECT '<ConfigCertificatesVO>
  <EmailAccountId>-1</EmailAccountId>
  <DestEmails />
  <BodySubjectId30Days>-1</BodySubjectId30Days>
  <BodySubjectId20Days>-1</BodySubjectId20Days>
  <BodySubjectId10Days>-1</BodySubjectId10Days>
  <LastDateVerifyCertificates>0001-01-01T00:00:00</LastDateVerifyCertificates>
  <UrlWebApi>$CERT_API_URL</UrlWebApi>
  <ObjectExpirationTimeInMinutes>180</ObjectExpirationTimeInMinutes>
</ConfigCertificatesVO>', 16 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM TBPARAMETERS WHERE TYPE = 16)"
# The Cold settings (eforms TBPARAMETERS type 2, ConfigColdVO as the console saves it): the file generator's database,
# where eColdWeb (009) queues its requests and the request distributor and file generator read them, is the local cold
# database. Written only when no Cold settings are stored, so settings saved from the console stay.
mysql -uroot eforms -e "INSERT INTO TBPARAMETERS (TYPE, PARAMETERSXML) SELECT 2, '<ConfigColdVO><FileGeneratorDabaseConnection><ExtraInfo>Port=3306;SslMode=Disabled;</ExtraInfo>\
<Server>127.0.0.1</Server><Database>cold</Database><User>$DB_USER</User><Password>$DB_PASSWORD</Password><Provider>6</Provider>\
</FileGeneratorDabaseConnection><AlwaysExecute>true</AlwaysExecute></ConfigColdVO>' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM TBPARAMETERS WHERE TYPE = 2)"
