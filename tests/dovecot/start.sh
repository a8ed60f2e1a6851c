#!/usr/bin/env bash
# Starts a throw-away Dovecot IMAP server on 127.0.0.1 and the port $DOVECOT_PORT (else a free one),
# for runs and tests:
# plain-text sign-in without SSL, users test@example.org (INBOX and Archive seeded from seed/) and
# gmail@example.org (empty), both with password secret, mail (maildir) in a fresh temp folder.
# Prints the port and the folder as
#   DOVECOT_PORT=...  DOVECOT_DIR=...
# (eval "$(tests/dovecot/start.sh)" sets them); stop it with: dovecot -c "$DOVECOT_DIR/dovecot.conf" stop
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dir="$(mktemp -d /tmp/normevo-dovecot.XXXXXX)"
chmod 755 "$dir"
port="${DOVECOT_PORT:-$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')}"
# as root, Dovecot's own users run the sign-in and nobody owns the mail (Dovecot refuses root for both)
uid="$(id -u)"; gid="$(id -g)"; users="default_internal_user = $(id -un)
default_login_user = $(id -un)"
if [ "$uid" = 0 ]; then uid="$(id -u nobody)"; gid="$(id -g nobody)"; users=""; fi
mkdir "$dir/home"
chown "$uid:$gid" "$dir/home"
printf 'test@example.org:{PLAIN}secret\ngmail@example.org:{PLAIN}secret\n' > "$dir/passwd"
cat > "$dir/dovecot.conf" <<CONF
base_dir = $dir/run
state_dir = $dir/state
log_path = $dir/dovecot.log
protocols = imap
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
auth_failure_delay = 0
auth_mechanisms = plain login
$users
mail_location = maildir:~/Maildir
passdb {
  driver = passwd-file
  args = $dir/passwd
}
userdb {
  driver = static
  args = uid=$uid gid=$gid home=$dir/home/%u
}
service imap-login {
  inet_listener imap {
    address = 127.0.0.1
    port = $port
  }
  inet_listener imaps {
    port = 0
  }
  chroot =
}
service anvil {
  chroot =
}
CONF
dovecot -c "$dir/dovecot.conf"
doveadm -c "$dir/dovecot.conf" mailbox create -u test@example.org Archive
for file in "$here"/seed/*.eml; do
    folder="$(basename "$file" | cut -d- -f1)"
    doveadm -c "$dir/dovecot.conf" save -u test@example.org -m "$folder" < "$file"
done
echo "DOVECOT_PORT=$port"
echo "DOVECOT_DIR=$dir"
