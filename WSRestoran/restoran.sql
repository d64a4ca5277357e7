-- The restaurant database for PostgreSQL: its tables, the stored procedures that Service1 calls
-- (as functions under their names, parameters in Service1's order) and the rows a new install needs.
create table konobar (id serial primary key, ime varchar(20) not null unique, lozinka varchar(20) not null);
create table stol (id int primary key, alarm_konobar int references konobar);
create table stolica (stol_fk int references stol, id int, primary key (stol_fk, id));
create table artikal (id serial primary key, naziv varchar(50) not null, cijena numeric(10,2) not null);
-- stolica_fk 99 stands for the whole table
create table racun (id serial primary key, konobar_fk int not null references konobar, stol_fk int not null references stol,
  stolica_fk int not null, vrijeme timestamp(0) not null default localtimestamp(0), placen boolean not null default false);
create table stavka (id serial primary key, racun_fk int not null references racun on delete cascade,
  artikal_fk int not null references artikal, kolicina numeric(18,0) not null);

create function sp_insert_racun(konobar bigint, stol bigint, stolica bigint) returns int language sql as
  $$ insert into racun (konobar_fk, stol_fk, stolica_fk) values (konobar, stol, stolica) returning id $$;
create function sp_insert_stavka(racun bigint, artikal bigint, kolicina numeric) returns void language sql as
  $$ insert into stavka (racun_fk, artikal_fk, kolicina) values (racun, artikal, kolicina) $$;
create function sp_check_konobar(name varchar, pass varchar) returns int language sql as
  $$ select count(*)::int from konobar where ime = name and lozinka = pass $$;
create function Return_KonobarID(username varchar) returns int language sql as
  $$ select coalesce((select id from konobar where ime = username), 0) $$;
create function sp_Select_Artikli() returns table (id int, naziv varchar, cijena numeric) language sql as
  $$ select id, naziv, cijena from artikal order by id $$;
create function sp_slobodne_stolice(stol int) returns table (id int) language sql as
  $$ select s.id from stolica s where s.stol_fk = $1 and not exists
     (select 1 from racun r where r.stol_fk = s.stol_fk and r.stolica_fk = s.id and not r.placen) order by s.id $$;
create function sp_zauzete_stolice(stol int) returns table (id int) language sql as
  $$ select distinct stolica_fk from racun where stol_fk = $1 and not placen order by 1 $$;
create function sp_SelectRacuni(stol int, stolica int, konobar int) returns table (id int, iznos numeric, vrijeme timestamp) language sql as
  $$ select r.id, coalesce(sum(s.kolicina * a.cijena), 0), r.vrijeme from racun r
     left join stavka s on s.racun_fk = r.id left join artikal a on a.id = s.artikal_fk
     where r.stol_fk = $1 and r.stolica_fk = $2 and r.konobar_fk = $3 and not r.placen group by r.id order by r.id $$;
create function sp_NaplatiRacun(racun int) returns void language sql as
  $$ update racun set placen = true where id = $1 $$;
create function sp_delete_racun(id bigint) returns void language sql as
  $$ delete from racun where racun.id = $1 $$;
create function sp_storno(stol int, stolica int) returns void language sql as
  $$ delete from racun where stol_fk = $1 and stolica_fk = $2 and not placen $$;
create function AktivirajAlarm(konobar int, stol int) returns void language sql as
  $$ update stol set alarm_konobar = $1 where id = $2 $$;
create function DeAktivirajAlarm(stol int) returns void language sql as
  $$ update stol set alarm_konobar = null where id = $1 $$;

insert into konobar (ime, lozinka) values ('marko', 'marko1'), ('ana', 'ana1');
insert into stol (id) select generate_series(1, 10);
insert into stolica (stol_fk, id) select s, c from generate_series(1, 10) s, generate_series(1, 4) c;
insert into artikal (naziv, cijena) values ('Kava', 1.50), ('Sok', 2.20), ('Pivo', 3.00), ('Pizza', 8.50), ('Salata', 4.75);
