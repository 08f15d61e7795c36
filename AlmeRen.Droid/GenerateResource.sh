#!/usr/bin/env bash
# Makes the Resource class with Debian's aapt, as Xamarin.Android's build does: aapt gets lower-case
# copies of Resources/ (layout .axml as .xml) and the stand-in's attributes as an overlay, then its
# R.java becomes C# with the file names as the code spells them.
# Usage: GenerateResource.sh OUTPUT_FOLDER OVERLAY_RESOURCES
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
gen="$1/aapt"
rm -rf "$gen" && mkdir -p "$gen/res" "$gen/java"
declare -A names
for file in "$here"/Resources/*/*; do
  dir=$(basename "$(dirname "$file")") base=$(basename "$file")
  name=${base%.*} ext=${base##*.}
  lower=${name,,}
  mkdir -p "$gen/res/$dir"
  cp "$file" "$gen/res/$dir/$lower.${ext/axml/xml}"
  names[${dir%%-*}/$lower]=$name
done
aapt package -f -m -J "$gen/java" -S "$gen/res" -S "$2" --auto-add-overlay \
  -M "$here/Properties/AndroidManifest.xml" -I /usr/share/android-framework-res/framework-res.apk
{
  echo "// Made by GenerateResource.sh from aapt's R.java."
  echo "namespace AlmeRen.Droid"
  echo "{"
  echo "    public partial class Resource"
  echo "    {"
  kind=
  while read -r line; do
    case "$line" in
      "public static final class "*)
        kind=${line#public static final class } kind=${kind%% *}
        [ "$kind" = attr ] && class=Attribute || class=${kind^}
        printf '        public static partial class %s\n        {\n' "$class" ;;
      "public static final int "*)
        field=${line#public static final int } name=${field%%=*} value=${field#*=}
        printf '            public const int %s = %s\n' "${names[$kind/$name]:-$name}" "$value" ;;
      "}")
        [ -n "$kind" ] && printf '        }\n' && kind= ;;
    esac
  done < "$(find "$gen/java" -name R.java)"
  echo "    }"
  echo "}"
} > "$1/Resource.Designer.cs"
