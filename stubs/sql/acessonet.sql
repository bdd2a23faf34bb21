-- Stands in for the AcessoNET access-control database (a SQL Server database): the tables and the
-- function that the AcessoNET sync plug-in (NorviLio.AcessoNET) reads and writes, with the
-- columns its classes and SQL use. Plain MariaDB DDL, run inside the database the plug-in
-- configuration names. The plug-in creates temp_registro_saida_dalnovel itself.

-- The people the access-control system imports; excluir_pessoa = 1 asks it to remove one.
CREATE TABLE integracao_externa (
  n_folha VARCHAR(20) NOT NULL PRIMARY KEY,
  n_identificador VARCHAR(20),
  rg VARCHAR(14),
  cpf VARCHAR(20),
  nome VARCHAR(100),
  empresa_cnpj VARCHAR(20),
  horario_nome VARCHAR(50),
  nivel_nome VARCHAR(50),
  estado TINYINT UNSIGNED NOT NULL,
  classificacao VARCHAR(50),
  validade_data_ini DATETIME,
  validade_hora_ini VARCHAR(8),
  validade_data_fim DATETIME,
  validade_hora_fim VARCHAR(8),
  obs VARCHAR(255),
  estrutura_codigo VARCHAR(50),
  email VARCHAR(100),
  rg_exped DATETIME,
  rg_ssp VARCHAR(20),
  n_provisorio VARCHAR(20),
  provisorio_inicio DATETIME,
  provisorio_fim DATETIME,
  filtro1 VARCHAR(50),
  filtro2 VARCHAR(50),
  filtro3 VARCHAR(50),
  filtro4 VARCHAR(50),
  foto VARCHAR(255),
  excluir_pessoa TINYINT(1) NOT NULL,
  leitura_status TINYINT(1) NOT NULL,
  leitura_data DATETIME,
  leitura_resposta VARCHAR(255),
  filtro5 VARCHAR(50),
  n_pis VARCHAR(20),
  endereco VARCHAR(100),
  bairro VARCHAR(30),
  cidade VARCHAR(50),
  uf VARCHAR(2),
  cep VARCHAR(10),
  telefone VARCHAR(20),
  celular VARCHAR(20),
  nome_pai VARCHAR(100),
  nome_mae VARCHAR(100),
  nascimento DATETIME,
  sexo_masculino TINYINT(1) NOT NULL,
  naturalidade VARCHAR(50),
  nacionalidade VARCHAR(50),
  estado_civil VARCHAR(20),
  master TINYINT(1) NOT NULL,
  nao_digital TINYINT(1) NOT NULL,
  refeicao_controle VARCHAR(50),
  refeicao_valor_unico DECIMAL(18,2),
  refeicao_tabela VARCHAR(50),
  refeicao_conta_corrente TINYINT(1) NOT NULL,
  data_inclusao DATETIME
);

-- The people of the access-control system, with the card number they carry.
CREATE TABLE PESSOAS (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  N_IDENTIFICADOR VARCHAR(20)
);

-- One row a passage: DATA is the day, HORA the seconds since midnight, TIPO_ACESSO 2 an exit.
CREATE TABLE EVENTOS_ACESSOS (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PESSOA_ID INT,
  DATA DATETIME,
  HORA INT,
  TIPO_ACESSO INT
);

-- The time of day of a number of seconds since midnight, to add to a day (DATA + fn_hora_segundos(HORA)).
-- MariaDB adds a number to a DATETIME as its YYYYMMDDhhmmss number, so the time comes back as hhmmss.
CREATE FUNCTION fn_hora_segundos(segundos INT) RETURNS BIGINT DETERMINISTIC
  RETURN segundos DIV 3600 * 10000 + segundos DIV 60 MOD 60 * 100 + segundos MOD 60;
