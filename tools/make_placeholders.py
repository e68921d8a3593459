#!/usr/bin/env python3
"""Writes the game's blank placeholder content under src/Content: plain textures and sprite fonts
(.xnb as MonoGame's DesktopGL readers take them) and silent XACT banks with every cue the Audio
class names. Nothing in them is drawn art or heard sound. Run from the project root."""
import os, struct

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'src', 'Content')

def out(path, data):
    path = os.path.join(ROOT, *path.split('/'))
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(data)

# ---------------------------------------------------------------- XNB

def varint(n):
    b = b''
    while n >= 0x80:
        b += bytes([(n & 0x7F) | 0x80]); n >>= 7
    return b + bytes([n])

def dotnet_string(s):
    s = s.encode('utf-8')
    return varint(len(s)) + s

def xnb(readers, body):
    """readers: type reader names; body: the primary object after its 1-based type id."""
    data = varint(len(readers)) + b''.join(dotnet_string(r) + struct.pack('<i', 0) for r in readers)
    data += varint(0) + body
    return b'XNBd' + bytes([5, 0]) + struct.pack('<I', 10 + len(data)) + data

XNA = ', Microsoft.Xna.Framework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=842cf8be1de50553'
TEXTURE_READER = 'Microsoft.Xna.Framework.Content.Texture2DReader'

def texture_data(width, height, rgba):
    pixels = bytes(rgba) * (width * height)
    return struct.pack('<iiiii', 0, width, height, 1, len(pixels)) + pixels  # SurfaceFormat.Color, 1 level

def texture(width, height, rgba):
    return xnb([TEXTURE_READER], varint(1) + texture_data(width, height, rgba))

WHITE, CLEAR, GREY = (255, 255, 255, 255), (0, 0, 0, 0), (128, 128, 128, 255)

SPRITES = ['Player/Robot_Legs_Sheet_1', 'Player/Robot_Torso_Sheet_1', 'Player/Weapon_Sheet_1',
           'Player/Player_Death_Sheet', 'Particle_Sheet_1', 'Levels/pickups',
           'Enemy/Enemy_Robot_Sheet_1', 'Enemy/Robot_Enemy_2_Sheet', 'Enemy/Enemy_Alien_Sheet_1',
           'Enemy/Alien_Enemy_Sheet_2', 'Enemy/Robot_Spider_Sheet', 'Enemy/Enemy_Alien_Sheet_2',
           'Enemy/Alien_Boss_1', 'Enemy/Robot_Boss_3', 'Enemy/Mouth_Boss_Sheet', 'Enemy/Flying_Alien_Boss',
           'UI/Hud_Texture_Sheet', 'UI/Menu_Spritesheet']
BLANK = ['UI/Controller_Screen', 'UI/brivevo_logo', 'UI/Complete_Screen',
         'UI/Intro/Ship_Flying_Storyboard', 'UI/Intro/Storyboard_Gfx', 'UI/Intro/Storyboard_Gfx_2',
         'UI/Intro/Ship_Crashing_Storyboard_1', 'UI/Intro/Ship_Crashing_Storyboard_2',
         'UI/Intro/Ship_Leaving_Orbit_Storyboard_1', 'UI/Intro/Ship_Leaving_Orbit_Storyboard_2']
for stage in ('Stage_1', 'Stage_2'):
    BLANK += ['Levels/%s/%s' % (stage, n) for n in ('Backdrop_Layer_0', 'Backdrop_Layer_1', 'Layer_0', 'Layer_2', 'Animated_Blocks')]
    # Check_Map_Collision reads every pixel of the 1024x1024 Layer_1 sheet: opaque, not black.
    out('Textures/Levels/%s/Layer_1.xnb' % stage, texture(1024, 1024, GREY))

for name in SPRITES:
    out('Textures/%s.xnb' % name, texture(4, 4, WHITE))
for name in BLANK:
    out('Textures/%s.xnb' % name, texture(4, 4, CLEAR))
out('Fonts/Letters_Spritesheet.xnb', texture(4, 4, WHITE))

def sprite_font(width, height, line_spacing):
    readers = ['Microsoft.Xna.Framework.Content.SpriteFontReader', TEXTURE_READER]
    for t in ('Rectangle', 'Char', 'Vector3'):
        inner = 'System.Char, mscorlib' if t == 'Char' else 'Microsoft.Xna.Framework.%s%s' % (t, XNA)
        readers += ['Microsoft.Xna.Framework.Content.ListReader`1[[%s]]' % inner,
                    'Microsoft.Xna.Framework.Content.%sReader' % t]
    chars = [chr(c) for c in range(ord(' '), ord('~') + 1)]
    def rects(make):
        return varint(3) + struct.pack('<i', len(chars)) + b''.join(struct.pack('<iiii', *make(c)) for c in chars)
    body = varint(1) + varint(2) + texture_data(width, height, WHITE)
    body += rects(lambda c: (0, 0, 0, 0) if c == ' ' else (0, 0, width, height))  # glyph bounds
    body += rects(lambda c: (0, 0, width, line_spacing))                         # cropping
    body += varint(5) + struct.pack('<i', len(chars)) + ''.join(chars).encode('ascii')
    body += struct.pack('<if', line_spacing, 0.0)
    body += varint(7) + struct.pack('<i', len(chars)) + struct.pack('<fff', 0, width, 1) * len(chars)
    body += b'\x01' + b'?'  # default character
    return xnb(readers, body)

out('Fonts/SmallText1.xnb', sprite_font(8, 14, 16))
out('Fonts/BigText1.xnb', sprite_font(16, 28, 32))
out('Fonts/VERYBigText1.xnb', sprite_font(32, 56, 64))

# ---------------------------------------------------------------- XACT

CUES = ['Blaster_1_mono', 'Blaster_2_mono', 'Blaster_4_mono', 'Jetpack_1', 'Menu_Backward', 'Menu_Forward',
        'Footsteps', 'Rifle_Shoot', 'Begin', 'GameOver', 'Collect_1', 'Switch_1', 'Switch_2', 'Die_1', 'Die_3']
WAVE_BANK = b'Wave Bank'
VOLUME_0DB = 180  # XACT's byte scale for 0 dB

# Global settings: one category, no variables, curves or DSP presets.
category = struct.pack('<BHHBHBB', 255, 0, 0, 0, 0, VOLUME_0DB, 0)
names = b'Default\0'
header_size = 77
cat_at, names_at = header_size, header_size + len(category)
end = names_at + len(names)
xgs = b'XGSF' + struct.pack('<HHHIIB', 46, 42, 0, 0, 0, 1)
xgs += struct.pack('<7H', 1, 0, 0, 0, 0, 0, 0)
xgs += struct.pack('<II', cat_at, end) + struct.pack('<4I', 0, 0, 0, 0)
xgs += struct.pack('<III', names_at, end, end) + struct.pack('<II', 0, 0)
assert len(xgs) == header_size
out('Audio/Xact_Project.xgs', xgs + category + names)

# Sound bank: one simple cue per name, each a simple sound playing its own track of the wave bank.
header_size = 74
cues_at = header_size
sounds_at = cues_at + 5 * len(CUES)
bank_names_at = sounds_at + 12 * len(CUES)
cue_names = b''.join(c.encode('ascii') + b'\0' for c in CUES)
cue_names_at = bank_names_at + 64
xsb = b'SDBK' + struct.pack('<HHHIIB', 46, 43, 0, 0, 0, 1)
xsb += struct.pack('<HHHH', len(CUES), 0, 0, 0) + struct.pack('<B', 1)
xsb += struct.pack('<HHH', len(CUES), len(cue_names), 0)
xsb += struct.pack('<10I', cues_at, 0, cue_names_at, 0, 0, 0, bank_names_at, 0, 0, 0)
assert len(xsb) == header_size
xsb += b''.join(struct.pack('<BI', 0, sounds_at + 12 * i) for i in range(len(CUES)))
xsb += b''.join(struct.pack('<BHBhBHHB', 0, 0, VOLUME_0DB, 0, 0, 0, i, 0) for i in range(len(CUES)))
xsb += WAVE_BANK.ljust(64, b'\0') + cue_names
out('Audio/Sound Bank.xsb', xsb)

# Wave bank: version 46, one 0.1 s silent 16-bit mono PCM wave per cue.
rate, samples = 22050, 2205
wave = b'\0' * (2 * samples)
fmt = 0 | (1 << 2) | (rate << 5) | (2 << 23) | (1 << 31)  # PCM, mono, rate, block align 2, 16-bit
meta_size = 24
bank_at = 4 + 4 + 4 + 5 * 8
meta_at = bank_at + 4 + 4 + 64 + 12
data_at = meta_at + meta_size * len(CUES)
segments = [(bank_at, meta_at - bank_at), (meta_at, data_at - meta_at), (0, 0), (0, 0), (data_at, len(wave) * len(CUES))]
xwb = b'WBND' + struct.pack('<ii', 46, 44) + b''.join(struct.pack('<ii', *s) for s in segments)
xwb += struct.pack('<ii', 0, len(CUES)) + WAVE_BANK.ljust(64, b'\0') + struct.pack('<iii', meta_size, 64, 1)
xwb += b''.join(struct.pack('<iIiiii', 0, fmt, len(wave) * i, len(wave), 0, 0) for i in range(len(CUES)))
assert len(xwb) == data_at
out('Audio/Wave Bank.xwb', xwb + wave * len(CUES))

# ---------------------------------------------------------------- Levels

# A .map is 399 x 239 Int64 cells, Y outer. Low byte: layer-1 tile; bits 24-31: pickup; the high
# word of cell (0,0) holds the player's start block as Sx (bits 16-23) and Sy (bits 8-15).
MAP_W, MAP_H, FLOOR, SOLID, EXIT = 399, 239, 10, 1, 224
START_X = 3

def level(pickups=()):
    cells = [[0] * MAP_W for _ in range(MAP_H)]
    for x in range(MAP_W):
        cells[FLOOR][x] = SOLID
    for y in range(FLOOR - 3, FLOOR):
        cells[y][0] = SOLID                     # a wall at the left edge
    cells[FLOOR - 1][30] = EXIT
    for x, pickup in pickups:
        cells[FLOOR - 1][x] |= pickup << 24
    cells[0][0] |= ((START_X << 16) | (FLOOR << 8)) << 32
    return b''.join(struct.pack('<q', v) for row in cells for v in row)

def baddies(placed=()):
    """200 records as Baddie_Classdata_To_RAW packs them: image and facing low, X and Y high."""
    records = [(image + ((face + 1) << 8)) | ((x + (y << 16)) << 32) for image, face, x, y in placed]
    records += [0] * (200 - len(records))
    return b''.join(struct.pack('<q', r) for r in records)

# Level 1 meets one fuel (1), rifle ammo (16), crystal (112) and DNA (128), and two robots.
out('LevelData/Level1.map', level([(6, 1), (8, 16), (10, 112), (12, 128)]))
out('LevelData/Level1.bad', baddies([(1, -1, 18 * 64 + 32, FLOOR * 64), (1, -1, 22 * 64 + 32, FLOOR * 64)]))
for n in range(2, 11):
    out('LevelData/Level%d.map' % n, level())
    out('LevelData/Level%d.bad' % n, baddies())
