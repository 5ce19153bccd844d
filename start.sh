#!/bin/bash
# Builds everything, starts two stand-in radios (stubs/RadioSimulator) on 127.0.0.1 and 127.0.0.2,
# then GobFlashUI with RADIO_ADDRESSES pointing at them. The radios stop when the program closes.
set -e
cd "$(dirname "$0")"
dotnet build GobFlashUI.sln -nologo -v q
sim=stubs/RadioSimulator/bin/Debug/net48/RadioSimulator.exe
mono $sim --address 127.0.0.1 --serial 481TRA0001 --id 101 --app thirdparty > radio1.log &
radio1=$!
mono $sim --address 127.0.0.2 --serial 481TRA0002 --id 102 --radio-fw R01.06.20 --gob-fw R01.09.00 > radio2.log &
radio2=$!
trap 'kill $radio1 $radio2' EXIT
sleep 1
RADIO_ADDRESSES=127.0.0.1,127.0.0.2 MONO_IOMAP=all mono src/bin/Debug/net48/GobFlashUI.exe
