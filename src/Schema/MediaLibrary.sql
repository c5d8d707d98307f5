-- Tables of the media library, created by the host on first start.
CREATE TABLE IF NOT EXISTS mimetype (
    id INTEGER PRIMARY KEY,
    mimetype TEXT NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS media_library (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    filename TEXT NOT NULL,
    fk_mimetype INTEGER REFERENCES mimetype (id),
    description TEXT,
    gravity INTEGER,
    image_width INTEGER,
    image_height INTEGER,
    date_created TEXT NOT NULL,
    date_modified TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS tag (
    id INTEGER PRIMARY KEY,
    tag TEXT NOT NULL UNIQUE,
    date_created TEXT NOT NULL,
    date_modified TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS media_library_tags (
    id INTEGER PRIMARY KEY,
    fk_media_library INTEGER NOT NULL REFERENCES media_library (id) ON DELETE CASCADE,
    fk_tag INTEGER NOT NULL REFERENCES tag (id)
);

-- Attachments of media to the CMS's nodes.
CREATE TABLE IF NOT EXISTS node_media (
    id INTEGER PRIMARY KEY,
    fk_node INTEGER NOT NULL,
    fk_cms_media_library INTEGER NOT NULL REFERENCES media_library (id) DEFERRABLE INITIALLY DEFERRED
);
