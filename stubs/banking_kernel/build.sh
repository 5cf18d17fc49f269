#!/usr/bin/env bash
# Builds the stand-in of the native kernel library: stubs/banking_kernel/libbanking_kernel.so (see banking_kernel.c).
set -euo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -Wall -Wextra -o libbanking_kernel.so banking_kernel.c
