CREATE TABLE tbl_current_selection (player_name TEXT, best_score INTEGER);
INSERT INTO tbl_current_selection (player_name, best_score) VALUES ('PLAYER', 0);
CREATE TABLE tbl_score (player_name TEXT, player_score INTEGER, player_country TEXT, max_stage_no INTEGER, count_clean_shot INTEGER);
