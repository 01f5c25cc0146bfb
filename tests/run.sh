#!/usr/bin/env bash
# Runs ObtaNo as its callers do, in its own process each time: text on the clipboard, one run, the clipboard compared whole.
# Needs an X display and a D-Bus session: see the README's test command.
cd "$(dirname "$0")/.."
xfsettingsd --no-daemon --disable-wm-check >/dev/null 2>&1 &
manager=$!
dir=$(mktemp -d)
trap 'kill $manager; rm -rf "$dir"' EXIT
until dbus-send --session --print-reply --dest=org.freedesktop.DBus /org/freedesktop/DBus org.freedesktop.DBus.NameHasOwner string:org.xfce.SettingsDaemon | grep -q true
do
    sleep 0.2
done
passed=0
failed=0

check() # name, clipboard before, clipboard expected after
{
    printf '%s' "$2" | xclip -selection clipboard
    mono bin/Debug/net48/ObtaNo.exe
    local code=$? text
    text=$(xclip -selection clipboard -o)
    if [ $code = 0 ] && [ "$text" = "$3" ]
    then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        printf 'FAIL %s: exit %s, clipboard:\n%s\n' "$1" $code "$text"
    fi
}

mkdir "$dir/empty" "$dir/lib"
check success "class P { static void Main() { } }≡$dir/empty" 'CompilerResults^&*Success'
check 'warning only' "class P { static void Main() { int x = 1; } }≡$dir/empty" 'CompilerResults^&*Success'

check errors "class P { static void Main() {
int x = \"a\";
y = 1; } }≡$dir/empty" 'CompilerResults^&*
CS0029^&*2^&*Cannot implicitly convert type `string'"'"' to `int'"'"'
CS0103^&*3^&*The name `y'"'"' does not exist in the current context'

echo 'public class Lib { public static int Two() { return 2; } }' > "$dir/lib/Lib.cs"
mcs -target:library -out:"$dir/lib/Lib.dll" "$dir/lib/Lib.cs"
echo '<configuration/>' > "$dir/lib/Lib.dll.config"
check 'referenced folder' "class P { static void Main() { Lib.Two(); } }≡$dir/lib" 'CompilerResults^&*Success'

check 'empty clipboard' '' ''

echo "$passed passed, $failed failed"
[ $failed = 0 ]
