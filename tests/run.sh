#!/usr/bin/env bash
# The one test command: builds and runs both test projects (net48 under Mono, net10.0 with dotnet test)
# and ends on a line "N passed, N failed". Exits non-zero when a test fails or a project does not build.
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
out=$(mktemp -d)
status=0
pkgs=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
# The WinForms screens the tests open (mapper, console) share one virtual X server that lives as long as the run.
x=""; [ -n "${DISPLAY:-}" ] || x="xvfb-run -a"
if dotnet build tests/JalvaTec.Tests/JalvaTec.Tests.csproj -nologo -v q -clp:ErrorsOnly; then
  $x mono "$pkgs/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/JalvaTec.Tests/bin/Debug/net48/JalvaTec.Tests.dll -noshadow -xml "$out/jalvatec.xml" || status=1
else
  status=1
fi
dotnet test tests/TORRELIO.Tests/TORRELIO.Tests.csproj -nologo -v q --logger "trx;LogFileName=$out/torrelio.trx" || status=1
python3 - "$out" <<'PY'
import glob, sys, xml.etree.ElementTree as ET
p = f = 0
def failed(name, message): print('FAILED: ' + name + ': ' + ' '.join((message or '').split())[:1000])
for x in glob.glob(sys.argv[1] + '/*.xml'):
    root = ET.parse(x).getroot()
    for a in root.iter('assembly'):
        p += int(a.get('passed', 0)); f += int(a.get('failed', 0)) + int(a.get('errors', 0))
    for t in root.iter('test'):
        if t.get('result') == 'Fail': failed(t.get('name'), t.findtext('failure/message'))
for x in glob.glob(sys.argv[1] + '/*.trx'):
    for c in ET.parse(x).getroot().iter():
        if c.tag.endswith('Counters'):
            p += int(c.get('passed', 0)); f += int(c.get('failed', 0)) + int(c.get('error', 0))
        if c.tag.endswith('UnitTestResult') and c.get('outcome') == 'Failed':
            failed(c.get('testName'), ''.join(m.text or '' for m in c.iter() if m.tag.endswith('Message')))
print(f'{p} passed, {f} failed')
PY
exit $status
