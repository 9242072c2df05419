#!/usr/bin/env bash
# Builds the whole suite and runs every test under Mono; the last line reads "N passed, N failed".
cd "$(dirname "$0")" || exit 1
export MONO_IOMAP=all
# Tests left out of the run: they need a Windows install of the host application or real
# instruments (README, "Tests left out").
EXCLUDE="class != Peltetec.FTIR.ApplicationDirectories.ApplicationDirectoriesTest"
EXCLUDE="$EXCLUDE and class != TestVerifyUser"
EXCLUDE="$EXCLUDE and test !~ '^Peltetec\\.FTIR\\.TalkToResPro\\.TestWrappedBCStdDoc\\.(TestCloseDoc|TestSelects|Has_Spectra)$'"
EXCLUDE="$EXCLUDE and test != FTIRSWReg.UnitTest.TestSoftwareRegistration.TestRegistraion"
EXCLUDE="$EXCLUDE and test != Peltetec.FTIR.LancerSoftwareRegistration.TestSoftwareRegistration.TestRegistration"

rm -rf artifacts/test-assemblies artifacts/TestResult.xml
dotnet build FTIRSuite.slnx -nologo -v q || exit 1
# The COM runtime's stand-in (stubs/ole32): without it Mono aborts where a COM class is created.
mkdir -p artifacts/native
gcc -shared -fPIC -o artifacts/native/libole32.so stubs/ole32/ole32.c || exit 1
export LD_LIBRARY_PATH="$PWD/artifacts/native${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner=$(ls "$packages"/nunit.consolerunner/*/tools/nunit3-console.exe | tail -1)
mapfile -t assemblies < <(cat artifacts/test-assemblies/*.txt)
# Tests that write into the working folder write under artifacts/. Mono reads a drive letter as a
# folder of the working folder, so "c:\" is made there.
mkdir -p "artifacts/c:"
# Performance Tests' data folder, which the program makes at its first start.
mkdir -p "/usr/share/Agilent/Resolutions/Performance tests"
# One assembly at a time: several programs' tests share the same data folders and registry keys.
(cd artifacts && mono "$runner" "${assemblies[@]}" --agents=1 --where "$EXCLUDE" --result=TestResult.xml --noheader)
status=$?
python3 - <<'PY' || exit 1
import xml.etree.ElementTree as ET
run = ET.parse("artifacts/TestResult.xml").getroot()
print(f"{run.get('passed')} passed, {run.get('failed')} failed")
PY
exit $status
