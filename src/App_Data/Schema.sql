-- Schema of the extranet's application database (PostgreSQL).
create schema if not exists melreza;

create table if not exists melreza.webstoreUser (
    UserId uuid primary key,
    Login varchar(256) unique,
    PreferedUICultureId integer
);

create table if not exists melreza.extension (
    ExtensionId serial primary key,
    Name varchar(128) not null,
    Version varchar(32) not null,
    IsActive boolean not null default false
);
