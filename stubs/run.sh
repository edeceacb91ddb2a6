#!/usr/bin/env bash
# Stand-in run: starts PostgreSQL with the stand-in company database made afresh, the stand-in
# services on 127.0.0.1:5100, and the service pointed at them by settings (environment variables).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
export SETTINGS_SECRET=${SETTINGS_SECRET:-stand-in-secret} PGPASSWORD=${PGPASSWORD:-postgres}
url=http://127.0.0.1:5100

FRESH=1 "$root/stubs/db/start-db.sh"
dotnet build "$root/Supervisor100.slnx" -v q -nologo >/dev/null
dotnet "$root/stubs/StandIn/bin/Debug/net8.0/StandIn.dll" "$root/stubs/StandIn/seed.json" "$url" &
trap 'kill $!' EXIT
until curl -s "$url/state" >/dev/null; do sleep 0.5; done

export Apis__DorneNoApiUrl=$url Apis__TalteTixUrl=$url Apis__SolviVanUrl=$url
export Worker__DbProviderName=Npgsql Worker__CatalogDatabase=postgres Worker__SettingsSecret=$SETTINGS_SECRET
export Worker__ConnectionString="Host=127.0.0.1;Username=postgres;Password=$PGPASSWORD;Database={0}"
export Logs__Endpoint=$url/v1/logs Logs__TenantId=tenant-demo Logs__ApiKey=key-demo Logs__Environment=StandIn
export SolviVanToken__RegularRefreshJitterMaximum=00:00:00
dotnet "$root/001_Supervisor100/bin/Debug/net8.0/Supervisor100.dll"
