-- Tables of the host: the record of mutations that its handlers receive.
CREATE TABLE IF NOT EXISTS mutation_source (
    id INTEGER PRIMARY KEY,
    name TEXT NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS track_mutation (
    id INTEGER PRIMARY KEY,
    fk_source INTEGER NOT NULL REFERENCES mutation_source (id),
    fk_mutation INTEGER NOT NULL,
    type_of_mutation INTEGER NOT NULL,
    date_created TEXT NOT NULL
);
