#!/bin/bash
# Stand-in for the firmware download server firmware.example, run as root: makes a small image and
# its .dat for each model, trusts a self-signed certificate in Mono, points firmware.example at this
# machine, then serves the folder over HTTPS on 443 and HTTP on 80 in the background.
set -e
dir=${FIRMWARE_DIR:-/tmp/beaver-firmware}
mkdir -p "$dir/beaver/current" "$dir/beaver3mp/current"
cd "$dir"
for model in beaver:1.3.0 beaver3mp:1.3.1; do
    name=${model%:*}
    head -c 65536 /dev/urandom > "$name/current/$name.bin"
    printf 'version:%s\nsize:%s\n' "${model#*:}" "$(stat -c %s "$name/current/$name.bin")" > "$name/current/$name.dat"
done
openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj /CN=firmware.example \
    -addext subjectAltName=DNS:firmware.example -keyout key.pem -out cert.pem 2>/dev/null
# cert-sync files a certificate under its subject's hash, so replacing an older firmware.example
# certificate deletes the new file as it removes the old one: the second run puts it back.
cert-sync --user cert.pem >/dev/null
cert-sync --user cert.pem >/dev/null
grep -q ' firmware.example$' /etc/hosts || echo '127.0.0.1 firmware.example' >> /etc/hosts
nohup python3 -c 'import http.server, ssl
server = http.server.HTTPServer(("127.0.0.1", 443), http.server.SimpleHTTPRequestHandler)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain("cert.pem", "key.pem")
server.socket = context.wrap_socket(server.socket, server_side=True)
server.serve_forever()' >/dev/null 2>&1 &
nohup python3 -m http.server 80 --bind 127.0.0.1 >/dev/null 2>&1 &
sleep 1
