#!/usr/bin/env bash
# Printer stand-in: there is no printer on these machines, so this installs (Debian packages)
# and starts CUPS with the cups-pdf virtual printer "PDF" as the default destination, unless
# that is already running. Run as root; running it again changes nothing. A printed job lands
# as a PDF file in ~/PDF/ of the user who printed it.
set -euo pipefail
if ! command -v cupsd >/dev/null || ! command -v lp >/dev/null || [ ! -x /usr/lib/cups/backend/cups-pdf ]; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq cups cups-bsd printer-driver-cups-pdf >/dev/null
fi
if ! lpstat -r 2>/dev/null | grep -qx "scheduler is running"; then
	cupsd
	for _ in $(seq 50); do
		lpstat -r 2>/dev/null | grep -qx "scheduler is running" && break
		sleep 0.2
	done
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
	lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
fi
# Letter paper, the forms' size, so that pages print unscaled.
lpadmin -p PDF -o PageSize=Letter
lpadmin -d PDF
mkdir -p ~/PDF
