#!/usr/bin/env bash
# Serves the suite's web applications (../shared/CONVENTIONS.md, Start): one nginx on 127.0.0.1 and one
# fastcgi-mono-server4 a site, each at its own path on port 80, or at the root of a port of its own.
# Usage: bash sites.sh NAME...   starts (or restarts) the named sites; with no name, every site below.
# Run after `bash setup.sh`. Logs: /tmp/jalrevik-site-NAME.log.
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
export MONO_IOMAP=all MONO_MESSAGING_PROVIDER=rabbitmq
# ASP.NET watches every folder it compiles pages in, an inotify instance each (Linux allows 128 a user): the sites
# together pass that, so their file watchers are off (a changed site is started again by this script).
export MONO_MANAGED_WATCHER=disabled
# The Forms sites' DeployBC loads and builds projects with Microsoft.Build: its toolset (080's build output).
export MSBUILD_EXE_PATH=$root/080_JalrevikFormsBackEndBC/bin/MSBuild/MSBuild.exe

# name | path the code names | site root (markup, Web.config, bin/) | port
table="
Login /Login/ 048_FrontEnd/src 80
DigitalGate /DigitalGate60/ 078_JalrevikDigitalGateWebUI/src 80
CoreServices /JalrevikCoreServices/ 152_JalrevikCoreServices/src 80
DG /DG/ 076_JalrevikDG/src 80
FormsSVC /JalrevikFormsSVC/ 083_JalrevikFormsBackEndSVC/src 80
FormsV2 /v2/ 086_JalrevikFormsFrontEndHostWebv2/src 80
JalrevikSoapPort /pectrasoapport/ 154_JalrevikSoapPort/src 80
UserManager / 106_Jalrevik/src 8106
"

start_site() {
  local name=$1 vpath=$2 dir=$root/$3 port=$4
  local sock=/tmp/jalrevik-site-$name.sock conf=/etc/nginx/jalrevik.d/$port index="fastcgi_index Default.aspx;"
  # the MVC site's root goes to its routes (Home/Dashboard): none matches the index page nginx would add
  [ "$name" != DG ] || index=""
  mkdir -p "$conf"
  # also on the IPv6 loopback: the portal calls the core services there, the host its session tokens are made for
  # (server_name: Mono's HttpRequest.Url takes the host from it, and cannot parse "[::1]")
  echo "server { listen 127.0.0.1:$port; client_max_body_size 64m; include $conf/*.conf; }
server { listen [::1]:$port; server_name 127.0.0.1; client_max_body_size 64m; include $conf/*.conf; }" > "/etc/nginx/sites-enabled/jalrevik-$port"
  cat > "$conf/$name.conf" <<CONF
location = ${vpath%/} { return 301 ${vpath}; }
location $vpath {
  fastcgi_pass unix:$sock;
  include /etc/nginx/fastcgi_params;
  fastcgi_param PATH_INFO "";
  fastcgi_param SCRIPT_FILENAME $dir\$fastcgi_script_name;
  $index
  fastcgi_read_timeout 300;
}
CONF
  if [ -f "/tmp/jalrevik-site-$name.pid" ]; then kill "$(cat "/tmp/jalrevik-site-$name.pid")" 2>/dev/null || true; sleep 1; fi
  rm -f "$sock"
  # exec: the pid written is the server's own (a kill of it ends the site), and no pipe of the caller stays open
  (cd "$dir" && exec setsid fastcgi-mono-server4 "/applications=$vpath:$dir/" "/socket=unix:$sock" \
     > "/tmp/jalrevik-site-$name.log" 2>&1 < /dev/null) &
  echo $! > "/tmp/jalrevik-site-$name.pid"
  for _ in $(seq 50); do [ -S "$sock" ] && break; sleep 0.2; done
  chmod 666 "$sock"
}

rm -f /etc/nginx/sites-enabled/default
found="" urls=""
while read -r name vpath dir port; do
  [ -n "$name" ] || continue
  if [ $# -eq 0 ] || [[ " $* " == *" $name "* ]]; then start_site "$name" "$vpath" "$dir" "$port"; found="$found $name"; urls="$urls http://127.0.0.1:$port$vpath"; fi
done <<< "$table"
for want in "$@"; do [[ " $found " == *" $want "* ]] || { echo "sites.sh: no site $want" >&2; exit 2; }; done
nginx -t -q
old_workers=""
if [ -f /run/nginx.pid ] && kill -0 "$(cat /run/nginx.pid)" 2>/dev/null; then old_workers=$(pgrep -P "$(cat /run/nginx.pid)" || true); nginx -s reload; else nginx; fi
# a reload returns before nginx's new workers hold the locations just written, and the old workers serve until they
# quit: wait for those to end, then while a site's path still gets nginx's own page (its 404 before the location, its
# 502 before the server accepts), not the site's answer
for pid in $old_workers; do for _ in $(seq 150); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done; done
for url in $urls; do
  for _ in $(seq 150); do [[ "$(curl -s -m 300 "$url" || true)" == *'<center>nginx/'* ]] || break; sleep 0.2; done
done
