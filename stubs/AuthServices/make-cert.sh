#!/bin/sh
# Part of the stand-in for the maker's sign-in services (authorization, users and log SOAP services).
# Makes a certificate authority and a certificate for the loopback name (localhost, 127.0.0.1) under
# certs/, and makes the authority trusted on this machine: the system store (update-ca-certificates)
# and Mono's stores (cert-sync), so that WebServiceConnector's clean-validation check passes.
# Run as root; an existing certs/ is kept.
set -e
cd "$(dirname "$0")"
mkdir -p certs
cd certs
if [ ! -f server.crt ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=AuthServices stand-in CA" \
        -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
        -keyout ca.key -out ca.crt
    printf '%s\n' "basicConstraints=CA:FALSE" "keyUsage=critical,digitalSignature,keyEncipherment" \
        "extendedKeyUsage=serverAuth" "subjectAltName=DNS:localhost,IP:127.0.0.1" > server.ext
    openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout server.key -out server.csr
    openssl x509 -req -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -days 3650 \
        -extfile server.ext -out server.crt
fi
cp ca.crt /usr/local/share/ca-certificates/authservices-standin-ca.crt
update-ca-certificates
cert-sync --quiet /etc/ssl/certs/ca-certificates.crt
