test:
	mcs -pkg:dotnet -sdk:4.8 -out:tests.exe src/*.cs tests/*.cs
	xvfb-run -a mono tests.exe
