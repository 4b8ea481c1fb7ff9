#!/usr/bin/env python3
"""Placeholder art: writes a one-colour PNG for every texture that Content.mgcb builds,
skipping files that already exist, so real art can be dropped in over any of them.
Sizes follow how the game draws each texture; a sprite sheet is columns * frame width
by rows * frame height, as its Sprite constructor gives them. Standard library only."""
import os
import re
import struct
import zlib

HERE = os.path.dirname(os.path.abspath(__file__))

# Sprite sheets (Sprite(asset, rows, columns, frameWidth, frameHeight, ...)): columns * fw, rows * fh.
SHEETS = {
    'AreWeThereYet/donkey': (15 * 260, 230), 'Water-Logged/donkey': (15 * 260, 230),
    'AreWeThereYet/tent sprites': (1280, 7 * 200), 'EatABirthright/fire animation': (8 * 30, 60),
    'game load': (6 * 450, 300), 'story load': (6 * 450, 2 * 300), 'sun animation': (12 * 200, 200),
    'JacobsLadder/Game/angel climbing': (9 * 315, 750), 'JacobsLadder/Game/angel jumping': (8 * 340, 3 * 683),
    'JacobsLadder/Game/angel walk': (12 * 250, 750), 'JacobsLadder/Jacob sleep': (2 * 750, 400),
    'JacobsLadder/zzz': (2 * 723, 7 * 40), 'LetThereBeLight/animals': (6 * 400, 3 * 400),
    'LetThereBeLight/earth': (9 * 446, 4 * 446), 'Misc/talk animation': (10 * 36, 20),
    'Misc/blue eye': (4 * 142, 85), 'Misc/green eye': (4 * 142, 85), 'Misc/brown eye': (4 * 142, 85),
    'TheBlameGame/new sword': (5 * 60, 170), 'TheBlameGame/snake': (11 * 200, 3 * 225),
    'TheBlameGame/Tree Glow': (8 * 350, 425), 'TowerOfBabel/Biblets jumping': (3 * 300, 250),
    'TowerOfBabel/camels': (6 * 50, 40), 'TowerOfBabel/Game/brick': (2 * 56, 36),
    'TowerOfBabel/Game/brick with arch': (2 * 56, 36), 'TowerOfBabel/Game/dove': (2 * 80, 95),
    'TowerOfBabel/Game/egg': (7 * 70, 90), 'Water-Logged/ark': (5 * 360, 420),
    'Water-Logged/dove with branch': (2 * 80, 95), 'Water-logged/dove without branch': (2 * 80, 95),
    'Water-Logged/raven': (2 * 80, 95), 'Water-Logged/lightning1': (10 * 350, 391),
}

# Single images, first matching pattern wins (matched against the whole name); anything else is 64x64.
RULES = [
    # caption panels of the story pages, drawn near the top of the screen
    (r'.*/(Text|Story)/\w+|TowerOfBabel/9\d|JacobsLadder/1\d\d|LetThereBeLight/\d+', (1000, 160)),
    # backgrounds drawn at scale 0.8 over the whole screen
    (r'EatABirthright/background|EatABirthRight/Game/background|JacobsLadder/Game/background'
     r'|LetThereBeLight/Game/background|TowerofBabel/Game/background|AreWeThereYet/background \w+'
     r'|TheBlameGame/Game/background|Water-Logged/Game/background', (1600, 900)),
    (r'TheBlameGame/Game/(highlight|red piece|blue piece)', (83, 83)),
    (r'Water-Logged/Game/board', (500, 375)),
    (r'Water-Logged/Game/piece \d+', (125, 125)),
    (r'AreWeThereYet/Game/background', (2000, 1400)),  # the 21 x 21 maze of 61 px cells, zoomed
    (r'AreWeThereYet/Game/grid', (1300, 1300)),
    (r'AreWeThereYet/Game/(piece|switch)', (56, 56)),
    (r'AreWeThereYet/Game/bar', (61, 14)),
    (r'AreWeThereYet/(sky|stars)', (1280, 470)),
    (r'AreWeThereYet/river', (640, 150)),
    (r'AreWeThereYet/(bathroom|touch|there yet)|.*talk bubble \d|TheBlameGame/Conversation/.*', (400, 200)),
    (r'AreWeThereYet/(Abram|Sarai|Pharoah|Tereh|Lot|man \d|woman \d|kid \d)( back)?'
     r'|EatABirthright/(Esau|Jacob|Jacob back|midwife)|TheBlameGame/(Adam|Eve|angel)( with skin)?'
     r"|Water-Logged/(Noah's front|Noah's backside|Shem|Ham|Japheth)('s back|'s wife)?|Water-Logged/Noah's wife", (400, 600)),
    (r'.*sleeve', (80, 120)),
    (r'AreWeThereYet/altar', (200, 150)),
    (r'AreWeThereYet/tent', (400, 300)),
    (r'AreWeThereYet/tree 4', (300, 500)),
    (r'AreWeThereYet/sign', (300, 300)),
    (r'AreWeThereYet/hoof print', (20, 20)),
    (r'Credits/.*', (700, 2000)),  # scrolled upwards at scale 0.5
    (r'EatABirthright/stew', (40, 30)),
    (r'EatABirthright/Game/(large block|fire).*', (114, 118)),  # slider cells are 114 x 59
    (r'EatABirthright/Game/(small block|highlight).*', (114, 59)),
    (r'EatABirthright/Game/grid', (800, 480)),
    (r'JacobsLadder/angel', (100, 150)),
    (r'JacobsLadder/Angel of the Lord', (800, 1200)),
    (r'JacobsLadder/glow', (200, 200)),
    (r'JacobsLadder/ladder', (300, 600)),
    (r'JacobsLadder/top clouds', (1280, 300)),
    (r'JacobsLadder/Game/planet \d', (32, 32)),
    (r'LeftPage/lock', (300, 300)),
    (r'LeftPage/.*', (360, 460)),
    (r'LetThereBeLight/moon', (300, 300)),
    (r'LetThereBeLight/Game/basket \w+', (200, 120)),
    (r'LetThereBeLight/Game/\w+ star', (48, 48)),
    (r'Misc/Blank', (80, 120)),
    (r'Misc/arm base', (30, 80)),
    (r'Misc/arm palm', (26, 70)),
    (r'Misc/(idle hand|hold hand|palm front|palm back|hand with apple)', (48, 48)),
    (r'Misc/leg', (60, 40)),
    (r'Misc/BibletShadow', (300, 60)),
    (r'Misc/(smile|frown|small round|large round|red lips)', (50, 25)),
    (r'Misc/Hunters Pack', (200, 250)),
    (r'Misc/Button\w+', (64, 64)),
    (r'Misc/(check|x) mark', (48, 48)),
    (r'Misc/yellow star', (24, 24)),
    (r'Misc/stars', (300, 80)),
    (r'Misc/pop up', (700, 450)),
    (r'Misc/Scroll', (1000, 600)),
    (r'Misc/light scroll effect', (400, 720)),
    (r'Misc/book screeny', (900, 1100)),
    (r'.*/Game/instruct(ions)?', (1000, 600)),
    (r'Options/.*', (600, 600)),
    (r'Other Games/check out these games', (660, 200)),
    (r'Other Games/.*', (1000, 1280)),
    (r'TheBlameGame/1front plants', (1280, 420)),
    (r'TheBlameGame/1snake tree', (600, 700)),
    (r'TheBlameGame/apples', (400, 300)),
    (r'TheBlameGame/single apple', (40, 40)),
    (r'TheBlameGame/angel wings', (800, 600)),
    (r'TheBlameGame/glow for angel', (600, 600)),
    (r'TowerOfBabel/(top|bottom) river', (350, 720)),
    (r'.*/clouds for animation', (1280, 250)),
    (r'TowerofBabel/Game/palm tree', (400, 600)),
    (r'Water-Logged/mt ararat mountains', (1280, 400)),
    (r'Water-Logged/rainbow', (900, 450)),
    (r'Water-Logged/\w+ wave', (1400, 250)),
    # whole-screen images: backdrops, black screens, paper, pause and trial screens
    (r'.*background.*|.*black screen|.*space|.*sky|PaperBack|.*Pause screen|trial mode screen'
     r'|AreWeThereYet/(choose land|desert extension|Game/Shade)|TheBlameGame/desert|Water-Logged/rain', (1280, 720)),
]

# Textures with a colour of their own, first matching pattern wins: the mini-games' pieces, stars
# and cursors, the trivia's marks, Adam and Eve and the button icons stand out from their folder's
# colour, and what is drawn over what it frames or hides (the stars a result earns, the maze, the
# trivia's light sweep, the coming-soon picture, the garden's front plants and snake tree) is
# see-through.
OWN = [
    (r'Misc/light scroll effect|Misc/book screeny', (255, 255, 255, 60)), (r'Misc/Button\w+', (60, 60, 60, 255)),
    (r'TheBlameGame/1(front plants|snake tree)', (40, 120, 40, 90)), (r'TheBlameGame/Adam.*', (70, 110, 200, 255)),
    (r'TheBlameGame/Eve.*', (200, 90, 140, 255)), (r'Misc/check mark', (40, 170, 60, 255)),
    (r'Misc/x mark', (210, 40, 40, 255)),
    (r'Misc/(Blank|stars)|AreWeThereYet/Game/grid', (0, 0, 0, 0)), (r'AreWeThereYet/Game/Shade', (0, 0, 0, 200)),
    (r'AreWeThereYet/Game/piece', (120, 60, 30, 255)), (r'EatABirthright/Game/.* with glow', (255, 230, 150, 255)),
    (r'EatABirthright/Game/fire', (230, 60, 20, 255)), (r'EatABirthright/Game/large block', (190, 100, 40, 255)),
    (r'EatABirthright/Game/small block', (230, 200, 60, 255)), (r'.*/Game/highlight.*', (255, 255, 255, 140)),
    (r'LetThereBeLight/Game/basket \w+', (120, 70, 30, 255)), (r'LetThereBeLight/Game/blue star', (40, 60, 220, 255)),
    (r'LetThereBeLight/Game/red star|TheBlameGame/Game/red piece', (210, 40, 40, 255)),
    (r'LetThereBeLight/Game/gold star', (240, 200, 40, 255)), (r'TheBlameGame/Game/blue piece', (40, 60, 200, 255)),
    (r'Water-Logged/Game/board', (240, 240, 240, 255)), (r'Water-Logged/Game/cursor', (0, 0, 0, 160)),
    (r'Water-Logged/Game/piece \d+', (230, 150, 60, 255)), (r'EatABirthright/Game/grid', (90, 60, 40, 255)),
    (r'TowerOfBabel/Game/brick.*', (170, 80, 50, 255)), (r'TowerOfBabel/Game/dove', (250, 250, 250, 255)),
    (r'TowerOfBabel/Game/egg', (250, 210, 90, 255)), (r'JacobsLadder/Game/angel \w+', (255, 240, 150, 255)),
    (r'JacobsLadder/Game/planet \d', (200, 90, 40, 255)),
]

# One colour per top folder (folder case ignored).
COLOURS = {
    'arewethereyet': (222, 200, 160), 'credits': (230, 230, 230), 'eatabirthright': (214, 170, 130),
    'jacobsladder': (170, 180, 220), 'leftpage': (235, 225, 200), 'lettherebelight': (150, 160, 200),
    'misc': (200, 200, 200), 'options': (200, 220, 200), 'other games': (220, 200, 220),
    'theblamegame': (160, 210, 160), 'towerofbabel': (210, 190, 150), 'water-logged': (150, 190, 220),
}


def size(name):
    if name in SHEETS:
        return SHEETS[name]
    for pattern, wh in RULES:
        if re.fullmatch(pattern, name):
            return wh
    return (64, 64)


def write_png(path, width, height, rgba):
    def chunk(kind, data):
        return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data))
    row = b'\0' + bytes(rgba) * width
    z = zlib.compressobj(1)
    data = b''.join(z.compress(row) for _ in range(height)) + z.flush()
    with open(path, 'wb') as f:
        f.write(b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', width, height, 8, 6, 0, 0, 0))
                + chunk(b'IDAT', data) + chunk(b'IEND', b''))


def main():
    with open(os.path.join(HERE, 'Content.mgcb'), encoding='utf-8') as f:
        names = [line[len('#begin '):-len('.png')] for line in f.read().splitlines()
                 if line.startswith('#begin ') and line.endswith('.png')]
    made = 0
    for name in names:
        path = os.path.join(HERE, name)
        if os.path.exists(path + '.png'):
            continue
        os.makedirs(os.path.dirname(path + '.png'), exist_ok=True)
        colour = next((c for pattern, c in OWN if re.fullmatch(pattern, name)),
                      COLOURS.get(name.split('/')[0].lower(), (128, 128, 128)) + (255,))
        write_png(path + '.png', *size(name), colour)
        made += 1
    print('placeholders.py: %d of %d textures written' % (made, len(names)))


if __name__ == '__main__':
    main()
