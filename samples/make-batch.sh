#!/bin/sh
# Makes the sample batch samples/batch (4 documents, colour and bitonal A6 TIFF pages at 150 dpi, index.txt
# files) with ImageMagick 6; run from the repository root. The files it made are committed.
set -e
B=samples/batch
rm -rf "$B"

# colour FILE HEADER_COLOUR TITLE TEXT [EXTRA DRAW OPTIONS...]: a 24-bit colour page, LZW compressed.
colour() {
    out=$1; col=$2; title=$3; text=$4; shift 4
    mkdir -p "$(dirname "$out")"
    convert -density 150 -units PixelsPerInch -size 620x874 xc:white \
        -fill "$col" -draw "rectangle 0,0 619,119" \
        -font DejaVu-Sans-Bold -pointsize 20 -fill white -annotate +40+75 "$title" \
        -font DejaVu-Sans -pointsize 11 -fill black -annotate +40+190 "$text" \
        "$@" -alpha off -type TrueColor -depth 8 -compress LZW "$out"
}

# bitonal FILE TITLE TEXT: a black and white page, CCITT G4 compressed.
bitonal() {
    out=$1; title=$2; text=$3
    mkdir -p "$(dirname "$out")"
    convert -density 150 -units PixelsPerInch -size 620x874 xc:white \
        -font DejaVu-Sans-Bold -pointsize 18 -fill black -annotate +40+80 "$title" \
        -draw "line 40,110 580,110" \
        -font DejaVu-Sans -pointsize 11 -annotate +40+170 "$text" \
        -threshold 50% -type Bilevel -compress Group4 "$out"
}

colour "$B/001/page1.tif" "#1F4E9A" "INVOICE 1001" \
    "Customer: ACME Corp.\nDate: 2024-03-01\n\n2 x Widget          24.00\n1 x Gadget          15.50\n\nTotal               39.50" \
    -fill "#A8A8A8" -annotate +40+560 "Faint note: checked by accounts" \
    -fill "#D03030" -draw "circle 500,720 555,720" -fill white -font DejaVu-Sans-Bold -pointsize 12 -annotate +466+728 "PAID"
bitonal "$B/001/page2.tif" "ACME Corp. - Terms" "Payment within 30 days.\nPage 2 of invoice 1001."
printf 'Customer=ACME Corp.\nInvoice=1001\nStreams=1,2\n' > "$B/001/index.txt"

bitonal "$B/002/page1.tif" "Globex - Delivery note 1002" "Delivered: 3 boxes\nSigned: J. Smith"
printf 'Customer=Globex\nInvoice=1002\nStreams=1\n' > "$B/002/index.txt"

colour "$B/003/page1.tif" "#2E7D32" "INVOICE 1003" \
    "Customer: Initech\nDate: 2024-03-04\n\n5 x Stapler          45.00\n\nTotal                45.00"
bitonal "$B/003/page2.tif" "Initech - Order form" "Order 1003\nApproved."
printf 'Customer=Initech\nInvoice=1003\nStreams=2\n' > "$B/003/index.txt"

bitonal "$B/004/page1.tif" "ACME Corp. - Letter" "Dear customer,\nplease find invoice 1004 enclosed."
bitonal "$B/004/page2.tif" "ACME Corp. - Invoice 1004" "1 x Anvil           99.00\nTotal               99.00"
printf 'Customer=ACME Corp.\nInvoice=1004\nStreams=1, 2\n' > "$B/004/index.txt"
