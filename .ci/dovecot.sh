#!/bin/bash
# Serves POP3 on 127.0.0.1:110 for the tests: user "backlink", password "backlink", mail in
# /var/mail/pop3/backlink/Maildir.
set -e
cat > /etc/dovecot/local.conf <<'CONF'
protocols = pop3
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain
passdb {
  driver = passwd-file
  args = scheme=PLAIN username_format=%u /etc/dovecot/pop3-users
}
userdb {
  driver = static
  args = uid=mail gid=mail home=/var/mail/pop3/%u
}
mail_location = maildir:~/Maildir
first_valid_uid = 8
first_valid_gid = 8
CONF
echo 'backlink:{PLAIN}backlink' > /etc/dovecot/pop3-users
mkdir -p /var/mail/pop3/backlink/Maildir/new /var/mail/pop3/backlink/Maildir/cur /var/mail/pop3/backlink/Maildir/tmp
chown -R mail:mail /var/mail/pop3
doveadm stop 2>/dev/null || true
sleep 1
dovecot
