#!/usr/bin/env bash
# Baut die ganze Lösung und führt die Tests unter Mono (in Xvfb, für die WinForms-Tests) aus.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Obbenix.sln -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
# Der Runner läuft ohne eigene AppDomain neben den Tests, mit ihrer Konfiguration: beim Entladen der Test-Domäne
# brachen Monos WinForms-Finalizer (DoubleBuffer ohne X-Verbindung) den Lauf ab, bevor das Ergebnis geschrieben war.
# Dieselben Finalizer beim Beenden des Prozesses werden nur gemeldet (legacyUnhandledExceptionPolicy).
bin=tests/Obbenix.Tests/bin/Debug
cp "$packages"/xunit.runner.console/2.9.3/tools/net472/{xunit.console.exe,xunit.runner.utility.net452.dll,xunit.runner.reporters.net452.dll} "$bin"/
sed 's|<runtime>|<runtime>\n    <legacyUnhandledExceptionPolicy enabled="true" />|' "$bin/Obbenix.Tests.dll.config" > "$bin/xunit.console.exe.config"
result=$(mktemp -d)/result.xml
set +e
xvfb-run -a mono "$bin/xunit.console.exe" "$bin/Obbenix.Tests.dll" -noshadow -noappdomain -parallel none -xml "$result"
rc=$?
set -e
python3 - "$result" "$rc" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
n = lambda k: int(a.get(k) or 0)
print("%d passed, %d failed, %d skipped (runner rc %s)" % (n("passed"), n("failed") + n("errors"), n("skipped"), sys.argv[2]))
sys.exit(1 if n("failed") + n("errors") > 0 or n("total") == 0 else 0)
PY
