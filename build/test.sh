#!/usr/bin/env bash
# Baut die ganze Lösung und führt die Tests unter Mono (in Xvfb, für die WinForms-Tests) aus.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Obbenix.sln -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
result=$(mktemp -d)/result.xml
set +e
xvfb-run -a mono "$runner" tests/Obbenix.Tests/bin/Debug/Obbenix.Tests.dll -noshadow -parallel none -xml "$result"
rc=$?
set -e
python3 - "$result" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
n = lambda k: int(a.get(k) or 0)
print("%d passed, %d failed, %d skipped" % (n("passed"), n("failed") + n("errors"), n("skipped")))
PY
exit $rc
