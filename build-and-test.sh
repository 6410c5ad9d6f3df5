#!/usr/bin/env bash
# Builds Vbecs.sln and runs every test assembly with nunit-console (NUnit 2.6 under Mono).
# Ends with one line "N passed, N failed"; exits non-zero when the build or a test fails.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Vbecs.sln -c Debug -nologo -v q || exit 1
mkdir -p TestResults
status=0
for dll in tests/*/bin/Debug/*.Tests.dll tests/*/bin/Debug/*.UnitTest.dll; do
  [ -f "$dll" ] || continue
  name=$(basename "$dll" .dll)
  rm -f "TestResults/$name.xml"
  # Under a virtual display: some tests open windows. nunit-console has been seen, rarely, to stay
  # up after writing its results; past the time limit the written results stand.
  timeout 300 xvfb-run -a nunit-console -nologo "$dll" -xml="TestResults/$name.xml"
  rc=$?
  if [ $rc -eq 124 ] && [ -s "TestResults/$name.xml" ]; then
    echo "note: nunit-console did not exit after writing TestResults/$name.xml"
  elif [ $rc -ne 0 ]; then
    status=1
  fi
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
sys.exit(1 if failed else 0)
PY
[ $? -eq 0 ] || status=1
exit $status
