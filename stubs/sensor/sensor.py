#!/usr/bin/env python3
"""Stand-in for one of the project's sensors on a serial line.

Answers as a Modbus RTU slave on a serial device (in use: one end of a socat
pseudo-terminal pair) from a register bank loaded from a device data file
(see the *.dev files beside this one): function codes 3, 6 and 16, the 0x50
address query, and an exception reply for anything else. Written values are
kept in memory for as long as it runs.

Usage: sensor.py DATAFILE DEVICE [slave=N]
       sensor.py DATAFILE usb     (prints the USB description the data file gives, if any)

Data file: one item a line, '#' starts a comment.
  baud 9600 / parity N|E|O / stopbits 1|2 / databits 8   line settings
  slave 1                       the address it answers at
  addressing byte|word          byte: a request address is an EEPROM byte offset (register
                                = address / 2); word: it is the register number
  usb DESCRIPTION               the USB adapter it sits behind (for the start script)
  include FILE                  reads another data file first
  block START COUNT             COUNT registers from START are held (reads and writes
                                elsewhere get exception 02)
  mirror FROM TO                a write to FROM also shows at TO
  ADDRESS KIND VALUE            initial value; KIND u16, s16, or u32, s32, f32 over two
                                registers, low word first
Addresses are read in the addressing in force on their line.
"""

import os
import select
import struct
import sys
import termios
import tty

BAUDS = {1200: termios.B1200, 2400: termios.B2400, 4800: termios.B4800, 9600: termios.B9600,
         19200: termios.B19200, 38400: termios.B38400, 57600: termios.B57600, 115200: termios.B115200}


def crc16(frame):
    """CRC-16/MODBUS: init 0xFFFF, polynomial 0xA001; sent low byte first."""
    crc = 0xFFFF
    for b in frame:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def with_crc(frame):
    crc = crc16(frame)
    return bytes(frame) + bytes((crc & 0xFF, crc >> 8))


class Bank:
    """The device's registers, by register number, as the data file declares them."""

    def __init__(self, path):
        self.settings = {'baud': '9600', 'parity': 'N', 'stopbits': '1', 'databits': '8',
                         'slave': '1', 'addressing': 'word', 'usb': ''}
        self.regs = {}          # register number -> 16-bit value; only these are held
        self.mirrors = {}       # register number written -> register that shows it too
        self.load(path)
        self.divider = 2 if self.settings['addressing'] == 'byte' else 1

    def load(self, path):
        for line in open(path):
            words = line.split('#', 1)[0].split()
            if not words:
                continue
            key = words[0]
            if key == 'include':
                self.load(os.path.join(os.path.dirname(path), words[1]))
            elif key in self.settings:
                self.settings[key] = ' '.join(words[1:])
            else:
                # Addresses in the file are given as the device is addressed when the line is read.
                div = 2 if self.settings['addressing'] == 'byte' else 1
                if key == 'block':
                    start = int(words[1], 0) // div
                    for r in range(start, start + int(words[2], 0)):
                        self.regs.setdefault(r, 0)
                elif key == 'mirror':
                    self.mirrors[int(words[1], 0) // div] = int(words[2], 0) // div
                else:
                    self.set_value(int(key, 0) // div, words[1], words[2])

    def set_value(self, reg, kind, text):
        """Stores an initial value; 32-bit kinds take two registers, low word first."""
        if kind == 'f32':
            value = struct.unpack('<I', struct.pack('<f', float(text)))[0]
        else:
            value = int(text, 0)
        if kind in ('u16', 's16'):
            self.regs[reg] = value & 0xFFFF
        elif kind in ('u32', 's32', 'f32'):
            self.regs[reg] = value & 0xFFFF
            self.regs[reg + 1] = (value >> 16) & 0xFFFF
        else:
            raise ValueError('unknown kind ' + kind)

    def held(self, start, count):
        return count > 0 and all(r in self.regs for r in range(start, start + count))

    def write(self, reg, value):
        self.regs[reg] = value
        if reg in self.mirrors:
            self.regs[self.mirrors[reg]] = value


def frame_length(buf):
    """Length of the request at the head of buf, or None while it is still incomplete."""
    if len(buf) < 2:
        return None
    fc = buf[1]
    if fc == 0x50:
        return 4
    if fc in (3, 6):
        return 8
    if fc == 16:
        return 9 + buf[6] if len(buf) >= 7 else None
    return 0        # unknown function: the rest of what has arrived


def answer(bank, slave, req):
    fc = req[1]
    if fc == 0x50:
        return [slave, 0x50, slave]
    if fc not in (3, 6, 16):
        return [slave, fc | 0x80, 1]
    start = ((req[2] << 8) | req[3]) // bank.divider
    count = 1 if fc == 6 else (req[4] << 8) | req[5]
    if not bank.held(start, count):
        return [slave, fc | 0x80, 2]
    if fc == 3:
        reply = [slave, 3, 2 * count]
        for r in range(start, start + count):
            reply += [bank.regs[r] >> 8, bank.regs[r] & 0xFF]
        return reply
    if fc == 6:
        bank.write(start, (req[4] << 8) | req[5])
        return list(req[:6])
    for i in range(count):
        bank.write(start + i, (req[7 + 2 * i] << 8) | req[8 + 2 * i])
    return list(req[:6])


def open_line(path, bank):
    fd = os.open(path, os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    attr = termios.tcgetattr(fd)
    s = bank.settings
    attr[2] &= ~(termios.PARENB | termios.PARODD | termios.CSTOPB | termios.CSIZE)
    attr[2] |= {'7': termios.CS7, '8': termios.CS8}[s['databits']]
    attr[2] |= {'N': 0, 'E': termios.PARENB, 'O': termios.PARENB | termios.PARODD}[s['parity']]
    attr[2] |= termios.CSTOPB if s['stopbits'] == '2' else 0
    attr[4] = attr[5] = BAUDS[int(s['baud'])]
    termios.tcsetattr(fd, termios.TCSANOW, attr)
    return fd


def main():
    if len(sys.argv) < 3:
        sys.exit(__doc__)
    bank = Bank(sys.argv[1])
    if sys.argv[2] == 'usb':
        print(bank.settings['usb'])
        return
    for arg in sys.argv[3:]:
        if arg.startswith('slave='):
            bank.settings['slave'] = arg[6:]
    slave = int(bank.settings['slave'], 0)
    fd = open_line(sys.argv[2], bank)
    s = bank.settings
    print('sensor: %s on %s, slave %d, %s %s%s%s, %s-addressed' % (
        os.path.basename(sys.argv[1]), sys.argv[2], slave, s['baud'], s['databits'], s['parity'],
        s['stopbits'], s['addressing']), flush=True)
    buf = b''
    while True:
        # A frame is complete at its expected length; a frame of an unknown function code is
        # taken as whatever arrived before the line went quiet.
        ready = select.select([fd], [], [], 0.05)[0]
        if ready:
            buf += os.read(fd, 512)
        n = frame_length(buf)
        if n is None or (n == 0 and ready) or len(buf) < n:
            continue
        req, buf = buf[:n or len(buf)], buf[n or len(buf):]
        if len(req) < 4 or crc16(req) != 0:
            buf = b''   # garbled: drop it and what follows, the master will ask again
            continue
        if req[0] != slave:
            continue
        os.write(fd, with_crc(answer(bank, slave, req)))


if __name__ == '__main__':
    main()
