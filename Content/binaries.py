#!/usr/bin/env python3
"""Writes the placeholder content that MonoGame's content builder cannot make on Linux.

Run by the build (BookOfBiblets.csproj) before compiling; writes into Content/Generated/binaries/
(or the folder given as the first argument), which the build copies to the output Content/:
  Audio/BookOfBiblets.xgs, Audio/Wave Bank.xwb, Audio/Sound Bank.xsb  XACT project: every cue the
      game plays is a half-second silent PCM wave (songs in category "Music", the rest in "Default")
  book close.xnb, Page Turn Left.xnb, Page Turn Right.xnb  Models with one bone, no mesh, and an
      XNALibrary.ModelAnimation Tag (read by XNALibrary/ModelAnimationReader.cs)
  AllPurposeEffect.xnb  an OpenGL MGFX effect: one technique, one pass, trivial GLSL shaders
  CompanyIntro.xnb  a blank video stand-in (read by stubs/Video.cs)
Formats follow MonoGame 3.8.3's readers (AudioEngine, WaveBank, SoundBank, ModelReader, Effect,
ContentManager). Only files whose bytes changed are rewritten.
"""
import math
import os
import struct
import sys
import zlib

OUT = sys.argv[1] if len(sys.argv) > 1 else os.path.join(os.path.dirname(os.path.abspath(__file__)), 'Generated', 'binaries')

NARRATION = [str(i) for i in range(1, 136)] + ['98b', '99b', '106a', '108a']
SONGS = ['BookOfTheMonkey', 'Chee Zee Beach', 'Creation Music', 'GlowingShantaHearts', 'Night Cave', 'Tabuk',
         'Theme', 'WaitForDawn']
EFFECTS = ['Adam 1', 'Adam 2', 'Adam 3', 'Adam 4', 'Apple Bite', 'Bablet Biblets', 'Baby Crying', 'Bathroom',
           'Correct Answer Bell', 'Creation Wind', 'Eve 1', 'Eve 2', 'Eve 3', 'Eve 4', 'Long Blast', 'Magic Wand',
           'Move Block', 'Page Turn', 'Place Block', 'Rock Thud', 'Sawing', 'Select Block', 'Stumble', 'Switch',
           'There Yet', 'Thunder', 'Touched Me', 'Wrong Answer Buzzer']


def write(name, data):
    path = os.path.join(OUT, name)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    if os.path.exists(path):
        with open(path, 'rb') as f:
            if f.read() == data:
                return
    with open(path, 'wb') as f:
        f.write(data)


def pad(text, size):
    return text.encode().ljust(size, b'\0')


# ---- XACT (AudioEngine / WaveBank / SoundBank) ----
ZERO_DB = 0xB4                      # XACT volume byte for 0 dB (gain 1.0)
RATE, SECONDS = 22050, 0.5          # the one wave: mono 16-bit PCM silence
CATEGORIES = [('Global', 0), ('Default', 0), ('Music', 3)]   # visibility flags: 1 background music, 2 public
DEFAULT, MUSIC = 1, 2
WAVE_BANK = 'Wave Bank'


def xgs():
    # Cue-instance variables Cue.Apply3D sets; flags 1 public | 4 cue instance | 8 reserved.
    variables = [('Distance', 13, 0.0, 0.0, 3.4e38), ('OrientationAngle', 13, 0.0, -180.0, 180.0)]
    cats = b''.join(struct.pack('<BHHBHBB', 0xFF, 0, 0, 0, 0, ZERO_DB, flags) for _, flags in CATEGORIES)
    vars_ = b''.join(struct.pack('<Bfff', flags, init, lo, hi) for _, flags, init, lo, hi in variables)
    cat_names = b''.join(name.encode() + b'\0' for name, _ in CATEGORIES)
    var_names = b''.join(v[0].encode() + b'\0' for v in variables)
    cats_at = 77
    vars_at = cats_at + len(cats)
    cat_names_at = vars_at + len(vars_)
    var_names_at = cat_names_at + len(cat_names)
    header = struct.pack('<4sHHHIIBHHHHHHHIIIIIIIIIII', b'XGSF', 0, 42, 0, 0, 0, 1, len(CATEGORIES), len(variables),
                         0, 0, 0, 0, 0, cats_at, vars_at, 0, 0, 0, 0, cat_names_at, var_names_at, 0, 0, 0)
    return header + cats + vars_ + cat_names + var_names


def xwb():
    data = bytes(int(RATE * SECONDS) * 2)
    fmt = 0 | 1 << 2 | RATE << 5 | 2 << 23 | 1 << 31      # PCM, 1 channel, rate, block align 2, 16-bit
    bank_at, bank_len, meta_at, meta_len = 52, 96, 148, 24
    data_at = meta_at + meta_len
    segments = [(bank_at, bank_len), (meta_at, meta_len), (0, 0), (0, 0), (data_at, len(data))]
    header = struct.pack('<4sii', b'WBND', 46, 44) + b''.join(struct.pack('<ii', *s) for s in segments)
    bank = struct.pack('<ii', 0, 1) + pad(WAVE_BANK, 64) + struct.pack('<iiiiq', meta_len, 64, 4, 0, 0)
    meta = struct.pack('<iIiiii', (len(data) // 2) << 4, fmt, 0, len(data), 0, 0)
    return header + bank + meta + data


def xsb():
    cues = [(name, MUSIC if name in SONGS else DEFAULT) for name in NARRATION + SONGS + EFFECTS]
    names = b''.join(name.encode() + b'\0' for name, _ in cues)
    banks_at = 74
    sounds_at = banks_at + 64
    # Two simple sounds (track 0 of wave bank 0), one per category; each cue reads its own copy.
    sounds = b''.join(struct.pack('<BHBhBHHB', 0, cat, ZERO_DB, 0, 0, 12, 0, 0) for cat in (DEFAULT, MUSIC))
    cues_at = sounds_at + len(sounds)
    simple = b''.join(struct.pack('<BI', 0, sounds_at + (12 if cat == MUSIC else 0)) for _, cat in cues)
    names_at = cues_at + len(simple)
    header = struct.pack('<4sHHHIIBHHHHBHHHIIIIIIIIII', b'SDBK', 0, 43, 0, 0, 0, 1, len(cues), 0, 0, len(cues), 1, 2,
                         len(names), 0, cues_at, 0, names_at, 0, 0, 0, banks_at, 0, 0, sounds_at)
    return header + pad(WAVE_BANK, 64) + sounds + simple + names


# ---- XNB ----
def uleb(n):
    """.NET 7-bit encoded int."""
    out = b''
    while n >= 0x80:
        out += bytes([n & 0x7F | 0x80])
        n >>= 7
    return out + bytes([n])


def xnb(readers, body):
    """DesktopGL XNB version 5, uncompressed, no shared resources; body starts with its 1-based reader id."""
    content = uleb(len(readers)) + b''.join(uleb(len(r)) + r.encode() + struct.pack('<i', 0) for r in readers)
    content += uleb(0) + body
    return b'XNBd' + bytes([5, 0]) + struct.pack('<I', 10 + len(content)) + content


def matrix(m):
    return struct.pack('<16f', *m)


IDENTITY = matrix([1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1])


def rotation_y(a):
    c, s = math.cos(a), math.sin(a)
    return matrix([c, 0, -s, 0, 0, 1, 0, 0, s, 0, c, 0, 0, 0, 0, 1])


def model(turn, seconds=1.0, keys=5):
    """A Model with one root bone and no mesh; Tag = a ModelAnimation turning that bone by `turn` radians."""
    ticks = int(seconds * 10000000)
    anim = struct.pack('<i', 1) + IDENTITY + IDENTITY + struct.pack('<iqi', -1, ticks, keys)
    for k in range(keys):
        anim += struct.pack('<iq', 0, ticks * k // (keys - 1)) + rotation_y(turn * k / (keys - 1))
    # bones: count, (null name, transform); hierarchy: (no parent, no children); no meshes; root = bone 0; Tag
    body = uleb(1) + struct.pack('<I', 1) + uleb(0) + IDENTITY + b'\0' + struct.pack('<Ii', 0, 0) + b'\x01'
    return xnb(['Microsoft.Xna.Framework.Content.ModelReader, MonoGame.Framework',
                'XNALibrary.ModelAnimationReader, BookOfBiblets'], body + uleb(2) + anim)


def net_string(text):
    return uleb(len(text)) + text.encode()


def shader(vertex, glsl, attributes=()):
    code = glsl.encode()
    out = struct.pack('<?i', vertex, len(code)) + code + b'\0\0' + bytes([len(attributes)])  # no samplers, cbuffers
    for name, usage, index in attributes:
        out += net_string(name) + struct.pack('<BBh', usage, index, 0)
    return out


def effect():
    vs = shader(True, 'attribute vec4 vs_v0;\nvoid main()\n{\n\tgl_Position = vs_v0;\n}\n', [('vs_v0', 0, 0)])
    ps = shader(False, '#ifdef GL_ES\nprecision mediump float;\n#endif\nvoid main()\n{\n\tgl_FragColor = vec4(1.0);\n}\n')
    # no constant buffers; two shaders; no parameters; one technique with one pass (vs 0, ps 1, no states)
    body = struct.pack('<ii', 0, 2) + vs + ps + struct.pack('<ii', 0, 1) + net_string('AllPurpose')
    body += struct.pack('<ii', 0, 1) + net_string('P0') + struct.pack('<iii???', 0, 0, 1, False, False, False)
    mgfx = b'MGFX' + bytes([10, 0]) + struct.pack('<I', zlib.crc32(body)) + body + b'MGFX'  # version 10, OpenGL
    return xnb(['Microsoft.Xna.Framework.Content.EffectReader, MonoGame.Framework'],
               uleb(1) + struct.pack('<i', len(mgfx)) + mgfx)


def video(milliseconds=3000, width=1280, height=720):
    return xnb(['Microsoft.Xna.Framework.Media.VideoReader, BookOfBiblets'],
               uleb(1) + struct.pack('<iii', milliseconds, width, height))


write('Audio/BookOfBiblets.xgs', xgs())
write('Audio/Wave Bank.xwb', xwb())
write('Audio/Sound Bank.xsb', xsb())
write('book close.xnb', model(math.pi / 2))
write('Page Turn Left.xnb', model(math.pi))
write('Page Turn Right.xnb', model(-math.pi))
write('AllPurposeEffect.xnb', effect())
write('CompanyIntro.xnb', video())
