-- Stands in for the TestLink database that TestLinkMySQL, TestLinkReader and TestLinkLogger
-- query: the tables and columns those queries read and write, and no others. .ci/run loads it into
-- MariaDB as root; loading it again changes nothing. The account testlink/testlink may use it from
-- this machine.
CREATE DATABASE IF NOT EXISTS testlink;
USE testlink;

-- node_type_id: 1 test project, 2 test suite, 3 test case, 4 test case version, 5 test plan.
CREATE TABLE IF NOT EXISTS nodes_hierarchy (
  id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(100),
  parent_id INT UNSIGNED,
  node_type_id INT UNSIGNED NOT NULL
);
CREATE TABLE IF NOT EXISTS testprojects (
  id INT UNSIGNED NOT NULL PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS testplans (
  id INT UNSIGNED NOT NULL PRIMARY KEY,
  testproject_id INT UNSIGNED NOT NULL
);
CREATE TABLE IF NOT EXISTS builds (
  id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
  testplan_id INT UNSIGNED NOT NULL,
  name VARCHAR(100) NOT NULL,
  active TINYINT(1) NOT NULL DEFAULT 1,
  is_open TINYINT(1) NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS tcversions (
  id INT UNSIGNED NOT NULL PRIMARY KEY,
  version SMALLINT UNSIGNED NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS testplan_tcversions (
  testplan_id INT UNSIGNED NOT NULL,
  tcversion_id INT UNSIGNED NOT NULL
);
CREATE TABLE IF NOT EXISTS executions (
  id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
  build_id INT UNSIGNED NOT NULL,
  tester_id INT UNSIGNED,
  execution_ts DATETIME,
  status CHAR(1),
  testplan_id INT UNSIGNED NOT NULL,
  tcversion_id INT UNSIGNED NOT NULL,
  tcversion_number SMALLINT UNSIGNED NOT NULL DEFAULT 1,
  execution_type TINYINT(1) NOT NULL DEFAULT 1,
  notes TEXT
);
CREATE TABLE IF NOT EXISTS keywords (
  id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
  keyword VARCHAR(100) NOT NULL
);
CREATE TABLE IF NOT EXISTS testcase_keywords (
  testcase_id INT UNSIGNED NOT NULL,
  keyword_id INT UNSIGNED NOT NULL
);
CREATE TABLE IF NOT EXISTS custom_fields (
  id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(64) NOT NULL
);
CREATE TABLE IF NOT EXISTS cfield_design_values (
  field_id INT UNSIGNED NOT NULL,
  node_id INT UNSIGNED NOT NULL,
  value VARCHAR(4000)
);
CREATE TABLE IF NOT EXISTS users (
  id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
  login VARCHAR(100) NOT NULL
);

CREATE USER IF NOT EXISTS 'testlink'@'localhost' IDENTIFIED BY 'testlink';
CREATE USER IF NOT EXISTS 'testlink'@'127.0.0.1' IDENTIFIED BY 'testlink';
GRANT SELECT, INSERT, DELETE ON testlink.* TO 'testlink'@'localhost', 'testlink'@'127.0.0.1';
