# Source this from bash: builds the text ODBC driver when needed and points
# unixODBC at it (no root, no system files).   . stubs/odbc-text/setup.sh
textodbc_dir="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
mkdir -p "$textodbc_dir/out" || return 1
if [ ! "$textodbc_dir/out/libtextodbc.so" -nt "$textodbc_dir/textodbc.c" ]; then
    cc -shared -fPIC -O2 -Wall -o "$textodbc_dir/out/libtextodbc.so" "$textodbc_dir/textodbc.c" || return 1
fi
printf '[Microsoft Text Driver (*.txt; *.csv)]\nDriver=%s\n' "$textodbc_dir/out/libtextodbc.so" \
    > "$textodbc_dir/out/odbcinst.ini" || return 1
export ODBCSYSINI="$textodbc_dir/out" ODBCINSTINI=odbcinst.ini
unset textodbc_dir
