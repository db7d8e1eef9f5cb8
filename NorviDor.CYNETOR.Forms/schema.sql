create table if not exists drug (
    id int primary key,
    code varchar(50),
    name varchar(255),
    supplier varchar(255),
    type varchar(50),
    colour varchar(100),
    shape varchar(100),
    marking varchar(255),
    description text,
    genname text,
    presentation text,
    direction text,
    mims_filename varchar(255),
    productcode int,
    mancode int,
    formcode int,
    packcode int,
    itemcode int,
    acsort int,
    altbrands text,
    austr varchar(50),
    drugphotoname varchar(255),
    warning text,
    donotcrush smallint,
    apncode varchar(50),
    tradename varchar(255),
    formulation varchar(255),
    strength varchar(255),
    genericcode varchar(50),
    schedule varchar(20),
    cytotoxic smallint,
    genericsubstituteflag varchar(10),
    packsize int,
    image longblob,
    status varchar(20),
    haspmpimg smallint,
    authoriseddatetime datetime,
    key (code)
);

create table if not exists drugapn (
    code varchar(50),
    apn varchar(50),
    primary key (code, apn)
);

create table if not exists keykeeper (
    keyname varchar(50) primary key,
    lastid int not null
);

create table if not exists eventlog (
    eventtime datetime,
    description text,
    category varchar(50),
    action varchar(50),
    username varchar(50)
);

create table if not exists roleacl (
    role varchar(50),
    formname varchar(100),
    controlname varchar(100)
);
