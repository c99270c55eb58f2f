-- 货架货位: two places of store 0001 (a shelf and a place on it), for the place pickers (UCItemPlace, ItemPlaceSelect) and the stock quota pages.
INSERT INTO t_bd_item_place (place_no, place_name, parent_place, status, place_desc, branch_no) VALUES ('000101', '一号货架', '', '1', '', '0001');
INSERT INTO t_bd_item_place (place_no, place_name, parent_place, status, place_desc, branch_no) VALUES ('00010101', '一号货架一层', '000101', '1', '', '0001');
