#!/usr/bin/env bash
# Builds Vbecs.sln and runs every test assembly with nunit-console (NUnit 2.6 under Mono).
# Ends with one line "N passed, N failed"; exits non-zero when the build or a test fails.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Vbecs.sln -c Debug -nologo -v q || exit 1
mkdir -p TestResults
status=0
for dll in tests/*/bin/Debug/*.Tests.dll 022_*/bin/Debug/*.UnitTest.dll; do
  [ -f "$dll" ] || continue
  name=$(basename "$dll" .dll)
  # Under a virtual display: some tests open windows.
  xvfb-run -a nunit-console -nologo "$dll" -xml="TestResults/$name.xml" || status=1
done
python3 - TestResults/*.xml <<'PY'
import sys, xml.etree.ElementTree as ET
passed = failed = 0
for f in sys.argv[1:]:
    r = ET.parse(f).getroot()
    bad = int(r.get("errors")) + int(r.get("failures"))
    passed += int(r.get("total")) - bad - int(r.get("inconclusive", 0))
    failed += bad
print(f"{passed} passed, {failed} failed")
PY
exit $status
