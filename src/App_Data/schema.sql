-- Schema and seed of the site's database, for PostgreSQL (standing in for SQL Server 2005).
-- Names are unquoted, so NHibernate's Cms_Nodes, SettingKey, ... fold to lower case and match.
-- The columns that the search reads with LIKE are citext, so it ignores case as on SQL Server.

create extension if not exists citext;

create table cms_users (
  userid serial primary key,
  login varchar(100) not null,
  passwordhash varchar(200),
  passwordsalt varchar(200),
  firstname varchar(100),
  middlename varchar(100),
  lastname varchar(100),
  issystemadministrator boolean not null default false
);

create table cms_sitesettings (
  sitesettingid serial primary key,
  settingkey varchar(100) not null,
  text text,
  integer int not null default 0,
  boolean boolean not null default false
);

create table cms_pagelayouts (
  pagelayoutid serial primary key,
  name varchar(100) not null,
  description varchar(500),
  position int not null default 0
);

create table cms_textregions (
  textregionid serial primary key,
  pagelayoutid int references cms_pagelayouts,
  name varchar(100) not null
);

create table cms_nodes (
  nodeid serial primary key,
  nodetype varchar(50) not null,
  parentnodeid int references cms_nodes,
  name varchar(200),
  title citext,
  friendlyurl varchar(200),
  showinnav boolean not null default true,
  protected boolean not null default false,
  position int not null default 0,
  live boolean not null default false,
  isactive boolean not null default true,
  createdat timestamp not null default now(),
  createdbyuserid int references cms_users,
  updatedat timestamp not null default now(),
  updatedbyuserid int references cms_users,
  subtitle citext,
  imageurl varchar(500),
  imagecaption varchar(500),
  defaultpagenodeid int references cms_nodes,
  currentpageversionid int,
  pagelayoutid int references cms_pagelayouts,
  url varchar(1000),
  target varchar(50)
);

create table cms_pageversions (
  pageversionid serial primary key,
  nodeid int references cms_nodes,
  createdat timestamp not null default now(),
  createdbyuserid int references cms_users,
  updatedat timestamp not null default now(),
  updatedbyuserid int references cms_users,
  publishedat timestamp,
  publishedbyuserid int references cms_users
);

alter table cms_nodes add foreign key (currentpageversionid) references cms_pageversions;

create table cms_textfragments (
  textfragmentid serial primary key,
  pageversionid int references cms_pageversions,
  textregionid int references cms_textregions,
  text citext
);

create table cms_calendars (
  calendarid serial primary key,
  nodeid int references cms_nodes,
  title varchar(500)
);

create table cms_calendarevents (
  calendareventid serial primary key,
  calendarid int references cms_calendars,
  title varchar(500),
  fromdatetime timestamp not null,
  todatetime timestamp not null,
  description text,
  isallday boolean not null default false,
  createdat timestamp not null default now(),
  createdbyuserid int references cms_users,
  updatedat timestamp not null default now(),
  updatedbyuserid int references cms_users
);

create table cms_feedbackitems (
  feedbackitemid serial primary key,
  didfindinfo boolean not null default false,
  email varchar(200),
  details text,
  isactive boolean not null default true,
  submittedat timestamp not null default now()
);

create table cms_infobannerfragments (
  infobannerfragmentid serial primary key,
  pageversionid int references cms_pageversions,
  name varchar(200),
  imageurl varchar(500),
  description text,
  targetnodeid int references cms_nodes,
  targeturl varchar(1000)
);

create table gm_grants (
  grantid serial primary key,
  name citext,
  applicationstartdate timestamp,
  applicationenddate timestamp,
  showdates boolean not null default false,
  description citext,
  confirmationmessage text,
  createdat timestamp not null default now(),
  createdbyuserid int references cms_users,
  updatedat timestamp not null default now(),
  updatedbyuserid int references cms_users
);

-- Seed: the administrator, the six layouts with their text regions, the root page and the settings.
insert into cms_users (login, firstname, lastname, issystemadministrator)
  values ('admin', 'Site', 'Administrator', true);

insert into cms_pagelayouts (name, position) values
  ('Homepage', 1), ('One Column', 2), ('One Column With Menu', 3),
  ('One Column With Menu And Full Width', 4), ('Two Column With Menu', 5), ('Calendar Page', 6);

insert into cms_textregions (pagelayoutid, name)
  select pagelayoutid, region from cms_pagelayouts join (values
    ('Homepage', 'LeftText'), ('Homepage', 'RightText'),
    ('One Column', 'BodyText'), ('One Column With Menu', 'BodyText'),
    ('One Column With Menu And Full Width', 'BodyText'), ('One Column With Menu And Full Width', 'FullWidthText'),
    ('Two Column With Menu', 'LeftText'), ('Two Column With Menu', 'RightText')) r(layout, region)
  on name = layout;

insert into cms_nodes (nodetype, name, title, subtitle, showinnav, live, isactive, position, pagelayoutid)
  values ('PageNode', 'Home', 'Welcome to LorsaFen', 'Research and care', true, true, true, 1,
          (select pagelayoutid from cms_pagelayouts where name = 'Homepage'));

insert into cms_pageversions (nodeid, publishedat) values (1, now());
update cms_nodes set currentpageversionid = 1 where nodeid = 1;

insert into cms_textfragments (pageversionid, textregionid, text)
  select 1, textregionid, case name when 'LeftText' then '<p>About our research.</p>' else '<p>News and events.</p>' end
  from cms_textregions where pagelayoutid = (select pagelayoutid from cms_pagelayouts where name = 'Homepage');

insert into cms_sitesettings (settingkey, text, integer) values
  ('DEFAULT_PAGE_NODE_ID', null, 1),
  ('DEFAULT_PAGE_LAYOUT_ID', null, (select pagelayoutid from cms_pagelayouts where name = 'One Column')),
  ('HEADER_IMAGE_URL', '', 0),
  ('FOOTER_CONTENT', 'LorsaFen', 0),
  ('CUSTOM_STYLES', '', 0),
  ('FIND_RESEARCHER_URL', '', 0),
  ('FIND_DOCTOR_URL', '', 0),
  ('CONTACT_US_URL', '', 0),
  ('INFOGRAPHIC_MEETINGS_URL', '', 0),
  ('INFOGRAPHIC_NEWS_URL', '', 0),
  ('INFOGRAPHIC_AWARDS_URL', '', 0),
  ('INFOGRAPHIC_INITIATIVES_URL', '', 0),
  ('SUPPORT_WELVIRIO_URL', '', 0);
