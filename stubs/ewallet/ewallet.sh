#!/usr/bin/env bash
# Stand-in for the e-wallet system: writes a table's BILLREQUEST row with isql-fb, as the
# e-wallet side does in the status flow of the bill requests.
#   ewallet.sh request TABLE      the customer asks for the table's bill (status requesting)
#   ewallet.sh pay TABLE          the customer is paying (status paying)
#   ewallet.sh close TABLE BILLNO SUCCESS CCNO CCEXPDATE MERCHANTID TXCODE TIMESTAMP AMOUNT STATUS
#                                 the payment is done (status closing, payment columns filled)
# The database is POSAPI_DB, by default the one that scripts/start.sh creates.
set -e
DB="${POSAPI_DB:-/var/lib/firebird/3.0/data/posapi.fdb}"
# isql-fb takes no parameters: each value goes in as an SQL string literal, quotes doubled.
q() { printf "'%s'" "${1//\'/\'\'}"; }
case "$1" in
    request) [ $# -eq 2 ] || exit 2
        SQL="update or insert into BILLREQUEST (TABLENO, STATUS) values ($(q "$2"), 'requesting') matching (TABLENO);" ;;
    pay) [ $# -eq 2 ] || exit 2
        SQL="update BILLREQUEST set STATUS = 'paying' where TABLENO = $(q "$2");" ;;
    close) [ $# -eq 11 ] || exit 2
        SQL="update BILLREQUEST set STATUS = 'closing', BILLNO = $(q "$3"), MYEGPAYMENTSUCCESS = $(q "$4"),
            CCNO = $(q "$5"), CCEXPDATE = $(q "$6"), MERCHANTID = $(q "$7"), TXCODE = $(q "$8"),
            MYEGPAYMENTTIMESTAMP = $(q "$9"), MYEGPAIDAMOUNT = $(q "${10}"), MYEGPAYMENTSTATUS = $(q "${11}")
            where TABLENO = $(q "$2");" ;;
    *) sed -n '4,8p' "$0"; exit 2 ;;
esac
echo "$SQL commit;" | isql-fb -q -bail -user SYSDBA -password masterkey "localhost:$DB"
