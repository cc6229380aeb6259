-- 播种亮灯系统 station schema: only the tables and columns that the program's SQL uses.
CREATE TABLE Controller (
    id varchar(20) NOT NULL PRIMARY KEY,
    ControlIP varchar(50) NOT NULL
);

CREATE TABLE Addressstorage (
    address varchar(10) NOT NULL,
    bkaddress varchar(10) NOT NULL,
    ControlID varchar(20) NOT NULL,
    type varchar(10) NOT NULL,
    location varchar(50) NULL,
    shelfid varchar(50) NULL,
    area varchar(20) NULL,
    block varchar(20) NULL,
    way varchar(20) NULL,
    layer varchar(20) NULL,
    slist varchar(20) NULL,
    addresstype varchar(10) NOT NULL,
    state varchar(10) NULL
);

CREATE TABLE users (
    id varchar(50) NOT NULL PRIMARY KEY,
    username varchar(50) NULL,
    loginname varchar(50) NULL,
    PassWord varchar(50) NULL,
    area varchar(20) NULL,
    block varchar(20) NULL
);

CREATE TABLE orders (
    orderid varchar(50) NOT NULL,
    matchid varchar(50) NULL,
    shopid varchar(50) NULL,
    boxcode varchar(50) NULL,
    tolocation varchar(50) NULL,
    state varchar(10) NULL,
    oprationstate varchar(10) NULL,
    quantity int NOT NULL DEFAULT 0,
    truequantity int NOT NULL DEFAULT 0,
    prino int NULL,
    oprationtime datetime NULL,
    oprationcode varchar(50) NULL
);

CREATE TABLE ordershis (
    orderid varchar(50) NOT NULL,
    matchid varchar(50) NULL,
    shopid varchar(50) NULL,
    boxcode varchar(50) NULL,
    tolocation varchar(50) NULL,
    state varchar(10) NULL,
    oprationstate varchar(10) NULL,
    quantity int NOT NULL DEFAULT 0,
    truequantity int NOT NULL DEFAULT 0,
    prino int NULL,
    oprationtime datetime NULL,
    oprationcode varchar(50) NULL
);

CREATE TABLE OrdersQueue (
    orderid varchar(50) NULL,
    boxcode varchar(50) NULL,
    TaskArea varchar(20) NULL,
    TaskBlock varchar(20) NULL,
    shopid varchar(50) NULL,
    state varchar(10) NULL,
    Sort varchar(10) NULL
);

CREATE TABLE workinginfo (
    orderid varchar(50) NOT NULL
);
