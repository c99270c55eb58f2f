-- 货架货位: two places of store 0001's warehouse 000101 (a shelf and a place on it), for the place pickers (UCItemPlace, ItemPlaceSelect) and the stock quota pages.
INSERT INTO t_bd_item_place (place_no, place_name, parent_place, status, place_desc, branch_no) VALUES ('00010101', '一号货架', '', '1', '', '000101');
INSERT INTO t_bd_item_place (place_no, place_name, parent_place, status, place_desc, branch_no) VALUES ('0001010101', '一号货架一层', '00010101', '1', '', '000101');
